/*
 * A charged arrow that flies right at 14 units per second each physics step until its first
 * contact. Any trigger or collision, with no tag filter, sets hit to stop it, plays the Hit
 * animation and destroys it 0.5 seconds later. Leaving view destroys it at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChargedArrow1 : MonoBehaviour
{
    private int bulletSpeed = 14;
    private Animator anim;
    private bool hit;

    void Start()
    {
        anim = GetComponent<Animator>();              
    }

    void FixedUpdate()
    {
        if(hit == false)
		{
        	transform.Translate(Vector3.right * Time.deltaTime * bulletSpeed);
		}
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnBecameInvisible()
    {
        Destroy(gameObject);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        hit = true;
        anim.SetTrigger("Hit");
        StartCoroutine(Destroy());
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        hit = true;
        anim.SetTrigger("Hit");
        StartCoroutine(Destroy());
    }

    IEnumerator Destroy()
    {
        yield return new WaitForSeconds(.5f);
        Destroy(gameObject);
    }

}
