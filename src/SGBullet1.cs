/*
 * Pellet moving along local x at 12 units per second, destroyed after 0.18 seconds, about 2.2
 * units, or on first contact.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SGBullet1 : MonoBehaviour
{
    int bulletSpeed = 12;
    void Start()
    {
        StartCoroutine(Remove());
    }
    void FixedUpdate()
    {
        transform.Translate(Vector3.right * Time.deltaTime * bulletSpeed);
    }

    IEnumerator Remove()
    {
        yield return new WaitForSeconds(0.18f);
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Any trigger overlap destroys it at once, whatever it touched.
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
