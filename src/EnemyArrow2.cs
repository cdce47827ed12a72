using UnityEngine;

public class EnemyArrow2 : MonoBehaviour
{
    private int bulletSpeed = 10;

    // Start is called before the first frame update
    void Start()
    {
        // Mirrors the sprite for leftward travel.
        Vector3 theScale = transform.localScale;
        theScale.x *= -1;
        transform.localScale = theScale;        
    }
    
    // Update is called once per frame
    void Update()
    {
        // Moved per frame in Update, at 10 units per second to the left.
        transform.Translate(Vector3.left * Time.deltaTime * bulletSpeed);
    }

    void OnBecameInvisible()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Any contact at all removes the arrow, with no tag exceptions.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        Destroy(gameObject);
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        Destroy(gameObject);
    }
}
