/*
 * Launches a projectile to the right with one force of 9000 units on its Rigidbody2D at Start, and
 * a coroutine destroys it after 0.9 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShieldBash : MonoBehaviour
{
    Rigidbody2D rb2d;

    void Start()
    {
        StartCoroutine(Remove());

        rb2d = GetComponent<Rigidbody2D>();
        rb2d.AddForce(new Vector2(9000, 0));
    }

    void FixedUpdate()
    {
    }

    private IEnumerator Remove()
    {
        yield return new WaitForSeconds(0.9f);

        Destroy(this.gameObject);
    }
}
