/*
 * An arrow that moves along its local right axis at 15 units per second every physics step. It is
 * destroyed on leaving the camera view or on touching any object not tagged STOP or GO.
 */
using UnityEngine;

public class Arrow1 : MonoBehaviour
{
    // 15 for normal
    private int bulletSpeed = 15;

    void Start()
    {
        
    }

    void FixedUpdate()
    {
        transform.Translate(Vector3.right * Time.deltaTime * bulletSpeed);
    }

    void OnBecameInvisible()
    {
        Destroy(gameObject);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag != "STOP" && col.gameObject.tag != "GO")
        {
		    Destroy(gameObject);			
        }
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag != "STOP" && col.gameObject.tag != "GO")
        {
		    Destroy(gameObject);			
        }
    }
}
