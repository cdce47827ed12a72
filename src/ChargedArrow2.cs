/*
 * A left-flying charged arrow. Start mirrors the sprite by negating the x scale, and the arrow
 * then moves left at 14 units per second each physics step until the hit flag is set. Any trigger
 * or collision stops it, plays Hit and destroys it after 0.5 seconds. Leaving view destroys it
 * immediately.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChargedArrow2 : MonoBehaviour
{
    private int bulletSpeed = 14;
    private Animator anim;
    private bool hit;

    void Start()
    {
        anim = GetComponent<Animator>();
        Vector3 theScale = transform.localScale;
        theScale.x *= -1;
        transform.localScale = theScale;       
    }

    void FixedUpdate()
    {
        if(hit == false)
        {
            transform.Translate(Vector3.left * Time.deltaTime * bulletSpeed);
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
