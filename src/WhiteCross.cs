/*
 * Moves along its local left at 10 units per second each frame until no camera renders it, then
 * destroys itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class WhiteCross : MonoBehaviour
{
    private int bulletSpeed = 10;

    void Start()
    {
        
    }

    void Update()
    {
        transform.Translate(Vector3.left * Time.deltaTime * bulletSpeed);
    }

    void OnBecameInvisible()
    {
        Destroy(this.gameObject);
    }
}
