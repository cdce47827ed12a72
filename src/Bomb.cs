using UnityEngine;

public class Bomb : MonoBehaviour
{
    public GameObject groundExplode;
    public GameObject playerExplode;
    private Rigidbody2D rb2d;
    public Transform explodePoint;
    public GameObject audioController;

    // Start is called before the first frame update
    void Start()
    {
        // The scene needs an object named AudioController, because every explosion path calls it.
        audioController = GameObject.Find("AudioController");

        rb2d = GetComponent<Rigidbody2D>();
        // A single force is applied at spawn, up and to the right. The resulting arc depends on the
        // Rigidbody2D's mass and gravity.
        rb2d.AddForce (new Vector2(1800f, 1400f));
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // Layer 9 is checked before tags, so a layer 9 object tagged STOP or GO still detonates
        // the bomb.
        if (collision.gameObject.layer == 9)
        {
            audioController.GetComponent<AudioController>().BombExplode();
            Instantiate(groundExplode, explodePoint.position, explodePoint.rotation);
            Destroy(gameObject);
        }
        else if (collision.gameObject.tag != "STOP" && collision.gameObject.tag != "GO")
        {
            audioController.GetComponent<AudioController>().BombExplode();
            Instantiate(playerExplode, explodePoint.position, explodePoint.rotation);
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "EnemyAttack1") 
        {
            audioController.GetComponent<AudioController>().BombExplode();
            Instantiate(playerExplode, explodePoint.position, explodePoint.rotation);
            Destroy(gameObject);
        }
    }
}
