/*
 * Mirrored pellet moving left at 12 units per second, destroyed after 0.18 seconds, about 2.2
 * units, or on its first trigger or collision contact.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SGBullet4 : MonoBehaviour
{
    int bulletSpeed = 12;
    void Start()
    {
        // Negating x scale flips the sprite to face left; movement direction comes from Translate,
        // not from the scale.
        Vector3 aScale = this.transform.localScale;
        aScale.x = aScale.x * -1;
        transform.localScale = aScale;
        StartCoroutine(Remove());
    }
    void FixedUpdate()
    {
        transform.Translate(Vector3.left * Time.deltaTime * bulletSpeed);
    }

    IEnumerator Remove()
    {
        yield return new WaitForSeconds(0.18f);
        Destroy(this.gameObject);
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
