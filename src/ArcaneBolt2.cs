/*
 * A left-flying bolt. Start mirrors the sprite, and after a 0.4 second wait the bolt moves left at
 * 8 units per second each physics step. Touching anything not tagged STOP or GO stops it, plays
 * Hit and destroys it 0.35 seconds later. Leaving view destroys it immediately.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ArcaneBolt2 : MonoBehaviour
{
	// 8 for normal
    private int bulletSpeed = 8;
    private Animator anim;
    private bool startMoving;
    private bool makingContact;

    void Start()
    {
        // Negating the x scale mirrors the sprite and its children so it faces left. For example,
        // a scale of (1,1,1) becomes (-1,1,1).
        Vector3 theScale = transform.localScale;
        theScale.x *= -1;
        transform.localScale = theScale;


        anim = GetComponent<Animator>();
        StartCoroutine(Move());
    }

    void FixedUpdate()
    {
        if (startMoving == true)
        {
            transform.Translate(Vector3.left * Time.deltaTime * bulletSpeed);
        }
    }

    void OnBecameInvisible()
    {
        Destroy(gameObject);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag != "STOP" && col.gameObject.tag != "GO")
        {
            makingContact = true;
            startMoving = false;

            anim.SetTrigger("Hit");
            StartCoroutine(Destroy());
        }
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag != "STOP" && col.gameObject.tag != "GO")
        {
            makingContact = true;
            startMoving = false;

            anim.SetTrigger("Hit");
            StartCoroutine(Destroy());
        }
    }

    IEnumerator Move()
    {
        yield return new WaitForSeconds(.4f);
		// A contact during the wait sets makingContact, so the bolt stays still while its Hit
		// animation plays.
		if (makingContact == false)
		{
			startMoving = true;
		}
    }

    IEnumerator Destroy()
    {
        yield return new WaitForSeconds(.35f);
        Destroy(gameObject);
    }
}
