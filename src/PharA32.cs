/*
 * Gives its Rigidbody2D one push of 1600 left and 1600 up, about 2263 diagonally, then lets
 * physics move it until destruction at 0.85 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PharA32 : MonoBehaviour
{
    Rigidbody2D rb2d;
    
    void Start()
    {
        StartCoroutine(Remove());
        rb2d = GetComponent<Rigidbody2D>();
        rb2d.AddForce(new Vector2(-1600, 1600));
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
