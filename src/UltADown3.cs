/*
 * Moves down at 15 and right at 5 units per second each physics step, and destroys itself on its
 * first trigger or collision contact.
 */
using UnityEngine;

public class UltADown3 : MonoBehaviour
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
        transform.Translate(Vector3.right * Time.deltaTime * 5);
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
