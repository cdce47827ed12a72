/*
 * A bolt that waits 0.4 seconds after spawning, then moves along its local right axis each physics
 * step. Touching any trigger or collider not tagged STOP or GO stops it, plays the Hit animation
 * and destroys it 0.35 seconds later. Leaving the view of every camera destroys it at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ArcaneBolt : MonoBehaviour
{
	// 8 for normal
    private int bulletSpeed = 8;
    private Animator anim;
    private bool startMoving;
    private bool makingContact;

    void Start()
    {
        anim = GetComponent<Animator>();
        StartCoroutine(Move());
    }

    void FixedUpdate()
    {
        if (startMoving == true)
        {
            transform.Translate(Vector3.right * Time.deltaTime * bulletSpeed);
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
		// makingContact is checked here so that a hit during the opening 0.4 second wait keeps the
		// bolt from starting to move afterwards.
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
