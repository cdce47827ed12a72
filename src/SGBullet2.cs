/*
 * Pellet moving right 12 and up 5 units per second locally, 13 units per second at about 23
 * degrees upward, destroyed after 0.18 seconds or on first contact.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SGBullet2 : MonoBehaviour
{
    int bulletSpeed = 12;
    void Start()
    {
        StartCoroutine(Remove());
    }
    void FixedUpdate()
    {
        transform.Translate(Vector3.right * Time.deltaTime * bulletSpeed);
        transform.Translate(Vector3.up * Time.deltaTime * 5f);
    }

    IEnumerator Remove()
    {
        yield return new WaitForSeconds(0.18f);
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Any trigger or collision ends the pellet regardless of the other object.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        Destroy(this.gameObject);
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        Destroy(this.gameObject);
    }
}
