/*
 * Gives its Rigidbody2D one upward push of 900 on y in Start, lets physics carry it, and destroys
 * itself after 0.85 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NecroAttack2 : MonoBehaviour
{
    Rigidbody2D rb2d;
    void Start()
    {
        StartCoroutine(Remove());
        rb2d = GetComponent<Rigidbody2D>();
        rb2d.AddForce(new Vector2(0, 900));
    }
    void Update()
    {

    }

    IEnumerator Remove()
    {
        yield return new WaitForSeconds(0.85f);
        Destroy(this.gameObject);
    }
}
