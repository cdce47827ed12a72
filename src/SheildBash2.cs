/*
 * Launches a mirrored projectile to the left: Start negates the scale's x and pushes the
 * Rigidbody2D with one force of 9000 units, and a coroutine destroys it after 0.9 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SheildBash2 : MonoBehaviour
{
    Rigidbody2D rb2d;
    
    void Start()
    {
        Vector3 theScale = transform.localScale;
        theScale.x *= -1;
        transform.localScale = theScale;

        StartCoroutine(Remove());

        rb2d = GetComponent<Rigidbody2D>();
        rb2d.AddForce(new Vector2(-9000, 0));
    }

    void Update()
    {
        
    }

    private IEnumerator Remove()
    {
        yield return new WaitForSeconds(0.9f);

        Destroy(this.gameObject);
    }
}
