/*
 * Mirrored pellet moving left 12 and down 5 units per second locally, 13 units per second at about
 * 23 degrees below horizontal, destroyed after 0.18 seconds or on first contact.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SGBullet5 : MonoBehaviour
{
    int bulletSpeed = 12;
    void Start()
    {
        // Negating x scale flips the sprite to face left; Translate's direction is unaffected by
        // scale.
        Vector3 aScale = this.transform.localScale;
        aScale.x = aScale.x * -1;
        transform.localScale = aScale;
        StartCoroutine(Remove());
    }
    void FixedUpdate()
    {
        transform.Translate(Vector3.left * Time.deltaTime * bulletSpeed);
        transform.Translate(Vector3.down * Time.deltaTime * 5f);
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
