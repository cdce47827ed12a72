/*
 * A left-flying arrow. Start mirrors the sprite by negating its x scale, and each physics step
 * then moves it left at 12 units per second. It is destroyed on leaving view or on touching
 * anything not tagged STOP or GO.
 */
using UnityEngine;

public class Arrow2 : MonoBehaviour
{
    private int bulletSpeed = 12;

    void Start()
    {
        Vector3 theScale = transform.localScale;
        theScale.x *= -1;
        transform.localScale = theScale;
    }

    void FixedUpdate()
    {
        transform.Translate(Vector3.left * Time.deltaTime * bulletSpeed);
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
