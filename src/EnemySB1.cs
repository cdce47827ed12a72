using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemySB1 : MonoBehaviour
{
	private Rigidbody2D rb2d;
    // Start is called before the first frame update
    void Start()
    {
        // Mirrors the sprite. The force below is in world space and pushes right.
        Vector3 theScale = transform.localScale;
        theScale.x *= -1;
        transform.localScale = theScale;

        // Removed after 0.85 s wherever it ends up. No contact handling is present.
        StartCoroutine(Remove());
        rb2d = GetComponent<Rigidbody2D>();
        rb2d.AddForce (new Vector2(900f, 0f));
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator Remove()
    {
        yield return new WaitForSeconds(.85f);
        Destroy(gameObject);
    }
}
