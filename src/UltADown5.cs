/*
 * Moves down at 15 and left at 12 units per second, about 19.2 units per second along the
 * diagonal, and destroys itself on any trigger or collision contact.
 */
using UnityEngine;

public class UltADown5 : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }

    void FixedUpdate()
    {
        transform.Translate(Vector3.down * Time.deltaTime * 15);
        transform.Translate(Vector3.left * Time.deltaTime * 12);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        Destroy(this.gameObject);
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        Destroy(this.gameObject);
    }
}
