/*
 * Projectile moving right 10 and up 7 units per second in local space, a diagonal of about 12.2
 * units per second, destroyed after 0.4 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Knife2 : MonoBehaviour
{
    int bulletSpeed = 10;

    void Start()
    {
        StartCoroutine(Remove());
    }
    void FixedUpdate()
    {
        transform.Translate(Vector3.right * Time.deltaTime * bulletSpeed);
        transform.Translate(Vector3.up * Time.deltaTime * 7f);
    }

    IEnumerator Remove()
    {
        yield return new WaitForSeconds(0.4f);
        Destroy(this.gameObject);
    }
}
