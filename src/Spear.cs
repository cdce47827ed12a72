/*
 * Flies along its local right at 10 units per second until no camera renders it, then destroys
 * itself.
 */
using UnityEngine;

public class Spear : MonoBehaviour
{
    private int bulletSpeed = 10;
    
    void Start()
    {
        
    }

    void Update()
    {
        transform.Translate(Vector3.right * Time.deltaTime * bulletSpeed);
    }

    void OnBecameInvisible()
    {
        Destroy(this.gameObject);
    }
}
