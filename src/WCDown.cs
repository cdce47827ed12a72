/*
 * Slides left at 6 units per second each physics step. It destroys itself when no camera sees it,
 * or when it touches an object on layer 9 by trigger or by collision.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class WCDown : MonoBehaviour
{
    void Start()
    {

    }

    void FixedUpdate()
    {
        transform.Translate(Vector3.left * Time.deltaTime * 6);
    }

    void OnBecameInvisible()
    {
        Destroy(this.gameObject);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.layer == 9)
        {
            Destroy(this.gameObject);
        }
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.layer == 9)
        {
            Destroy(this.gameObject);
        }
    }
}
