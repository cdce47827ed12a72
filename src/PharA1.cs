/*
 * Gives its Rigidbody2D one rightward push of 2000 in Start; physics alone moves it afterwards,
 * and it is destroyed after 0.85 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PharA1 : MonoBehaviour
{
    Rigidbody2D rb2d;
    
    void Start()
    {
        StartCoroutine(Remove());
        rb2d = GetComponent<Rigidbody2D>();
        rb2d.AddForce(new Vector2(2000, 0));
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
