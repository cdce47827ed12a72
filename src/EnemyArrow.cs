/*
 * An arrow that moves right at 10 units per second in Update, scaled by frame time. It is
 * destroyed on leaving view or on any contact.
 */
using UnityEngine;

public class EnemyArrow : MonoBehaviour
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
        Destroy(gameObject);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        Destroy(gameObject);
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        Destroy(gameObject);
    }
}
