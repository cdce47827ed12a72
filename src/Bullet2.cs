/*
 * A left-moving bullet. Start flips the sprite by negating the x scale and starts a 0.6 second
 * lifetime, and each physics step moves it left at 18 units per second. It is destroyed on
 * timeout, on leaving view or on any contact, so it travels at most about 18 × 0.6 = 10.8 units.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bullet2 : MonoBehaviour
{
    private int bulletSpeed = 18;

    // Start is called before the first frame update
    void Start()
    {
        Vector3 theScale = transform.localScale;
        theScale.x *= -1;
        transform.localScale = theScale;
        StartCoroutine(Remove());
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
        Destroy(gameObject);
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        Destroy(gameObject);
    }

    IEnumerator Remove()
    {
        yield return new WaitForSeconds(.6f);
        Destroy(gameObject);
    }
}
