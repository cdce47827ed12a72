/*
 * Flies diagonally up and to the left, then bursts into five spawned objects. The Explode
 * coroutine, started in Start, waits 0.55 seconds, shows the flash, spawns arrow1 to arrow5 at the
 * current position and rotation, stops movement and hides its own sprite. It turns the flash off
 * 0.06 seconds later and destroys the object after one more second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UltArrow2 : MonoBehaviour
{
    public GameObject arrow1;
    public GameObject arrow2;
    public GameObject arrow3;
    public GameObject arrow4;
    public GameObject arrow5;
    public GameObject flash;

    private int bulletSpeed = 9;

    private bool exploded;

    void Start()
    {
        StartCoroutine(Explode());
    }

    void FixedUpdate()
    {
        if (exploded == false)
        {
            // The two translations at 9 units per second make a 45-degree path of about 12.7 units
            // per second, which covers roughly 7 units before the burst.
            transform.Translate(Vector3.left * Time.deltaTime * bulletSpeed);
            transform.Translate(Vector3.up * Time.deltaTime * bulletSpeed);
        }
    }

    void Update()
    {

    }

    private IEnumerator Explode()
    {
        yield return new WaitForSeconds(0.55f);

        flash.SetActive(true);

        Instantiate(arrow1, transform.position, transform.rotation);
        Instantiate(arrow2, transform.position, transform.rotation);
        Instantiate(arrow3, transform.position, transform.rotation);
        Instantiate(arrow4, transform.position, transform.rotation);
        Instantiate(arrow5, transform.position, transform.rotation);
        // The flag is set only after the spawns, so the five objects appear where the arrow
        // stopped.
        exploded = true;

        // Alpha 0 hides the sprite without destroying it, so the coroutine can still switch the
        // flash off.
        gameObject.GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 0f);

        yield return new WaitForSeconds(0.06f);

        flash.SetActive(false);

        yield return new WaitForSeconds(1f);

        Destroy(this.gameObject);
    }
}
