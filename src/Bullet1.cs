/*
 * A short-range bullet that moves right at 18 units per second each physics step. It is destroyed
 * by whichever comes first: 0.6 seconds of life, leaving view, or touching any collider or trigger
 * with no tag filter. That limits its range to about 10.8 units.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bullet1 : MonoBehaviour
{
    private int bulletSpeed = 18;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Remove());
    }

    void FixedUpdate()
    {
        transform.Translate(Vector3.right * Time.deltaTime * bulletSpeed);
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
