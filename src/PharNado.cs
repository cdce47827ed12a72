/*
 * Hazard drifting sideways at 2.75 units per second, re-rolling direction every 1.25 seconds and
 * turning away from Wall-tagged triggers; after 6 seconds it fires the End animation trigger and
 * is destroyed 0.25 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PharNado : MonoBehaviour
{
    bool moveRight;
    Animator anim;
    void Start()
    {
        anim = GetComponent<Animator>();
        StartCoroutine(ChooseDirection());
        StartCoroutine(Remove());

        // Integer Range excludes 9, so rolls 0 to 4 out of 0 to 8 give rightward a 5-in-9 chance.
        if(Random.Range(0, 9) < 5)
        {
            moveRight = true;
        }
        else
        {
            moveRight = false;
        }
    }
    void Update()
    {
        if(moveRight)
        {
            transform.Translate(Vector3.right * Time.deltaTime * 2.75f);
        }
        else
        {
            transform.Translate(Vector3.left * Time.deltaTime * 2.75f);
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "Wall")
        {
            Debug.Log("Hit");
            // A wall at or left of its center sends it right, so it always heads away from the
            // wall it touched.
            if(col.gameObject.transform.position.x <= this.transform.position.x)
            {
                moveRight = true;
            }
            else
            {
                moveRight = false;
            }
        }
    }

    IEnumerator ChooseDirection()
    {
        yield return new WaitForSeconds(1.25f);
        if(Random.Range(0, 9) < 5)
        {
            moveRight = true;
        }
        else
        {
            moveRight = false;
        }
        // Restarting itself re-rolls direction every 1.25 seconds until the object is destroyed,
        // which may override a wall bounce.
        StartCoroutine(ChooseDirection());
    }

    IEnumerator Remove()
    {
        yield return new WaitForSeconds(6f);
        anim.SetTrigger("End");
        yield return new WaitForSeconds(0.25f);
        Destroy(this.gameObject);
    }
}
