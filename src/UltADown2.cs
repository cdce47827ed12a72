/*
 * Moves down at 15 and left at 5 units per second, about 15.8 units per second along the diagonal,
 * and destroys itself on any trigger or collision contact.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UltADown2 : MonoBehaviour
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
        transform.Translate(Vector3.left * Time.deltaTime * 5);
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
