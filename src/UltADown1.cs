/*
 * Moves straight down at 15 units per second in local space each physics step, and destroys itself
 * on its first trigger or collision contact.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UltADown1 : MonoBehaviour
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
