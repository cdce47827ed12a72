/*
 * Runs a temporary turret that follows a tagged target, takes its facing from the level
 * controller, and fires until it expires. Start looks up the audio and camera objects and the
 * TurretFollow target, then starts three coroutines: one fires repeatedly, one changes the sorting
 * order, and one blinks the sprite and then destroys the turret. Update watches the level
 * controller's stoneDestroyed flag and schedules an earlier removal. LateUpdate sets the facing
 * before each move toward the target, and that facing decides which bullet prefab StartAttack
 * fires.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Turret : MonoBehaviour
{
    /// <summary>
    /// Found by the TurretFollow tag at Start; it must exist then, because LateUpdate moves toward
    /// its current position every frame.
    /// </summary>
    public GameObject target;
    public GameObject audioController;
    public GameObject CameraController;

    private Rigidbody2D rb;
    private SpriteRenderer sprite;
    private float moveSpeed = 5f;

    public Transform bulletPre;
    public Transform bulletPre2;
    public Transform firePoint;
    /// <summary>
    /// Written by LateUpdate every frame; StartAttack reads it to choose between bulletPre and
    /// bulletPre2.
    /// </summary>
    private bool isFlipped;
    private Animator anim;
    private bool attacking;
    private bool movingUp;
    /// <summary>
    /// Set once the stone-destroyed flag is first seen, so the delayed Destroy coroutine starts
    /// only one time.
    /// </summary>
    private bool destroyed;

    void Start()
    {
        audioController = GameObject.Find("AudioController");
        // The object named Camera must hold a LevelController, because Update and LateUpdate query
        // it every frame.
        CameraController = GameObject.Find("Camera");

        target = GameObject.FindGameObjectWithTag("TurretFollow");

        sprite = GetComponent<SpriteRenderer>();

        rb = GetComponent<Rigidbody2D>();

        anim = GetComponent<Animator>();

        StartCoroutine(StartAttack());
        StartCoroutine(ChangeOrder());
        StartCoroutine(Remove());
    }

    void Update()
    {
        if (CameraController.GetComponent<LevelController>().stoneDestroyed == true && destroyed == false)
        {
            destroyed = true;

            // The turret is removed one second later, and it keeps moving and firing until then.
            StartCoroutine(Destroy());
        }
    }

    void LateUpdate()
    {
        // Facing is overwritten every frame from tinkFlipped instead of being toggled, so scale x
        // is always exactly 1 or -1 and y is always 1.
        if (CameraController.GetComponent<LevelController>().tinkFlipped == false)
        {
            Vector3 theScale = transform.localScale;
            theScale.x = 1;
            theScale.y = 1;
            transform.localScale = theScale;

            isFlipped = false;
        }
        else
        {
            Vector3 theScale = transform.localScale;
            theScale.x = -1;
            theScale.y = 1;
            transform.localScale = theScale;

            isFlipped = true;
        }

        // MoveTowards never overshoots: at 5 units per second and 60 frames per second a step is
        // about 0.083 units, and the turret comes to rest exactly on the target.
        float step = moveSpeed * Time.deltaTime;

        transform.position = Vector3.MoveTowards(transform.position, target.transform.position, step);
    }

    private void Flip()
    {
        Vector3 theScale = transform.localScale;

        if (isFlipped == false)
        {
            theScale.x = -1;
            isFlipped = true;
        }
        else
        {
            theScale.x = 1;
            isFlipped = false;
        }

        theScale.y = 1;
        transform.localScale = theScale;
    }

    /// <summary>
    /// Switches the sprite to sorting order 6 one second after spawning.
    /// </summary>
    private IEnumerator ChangeOrder()
    {
        yield return new WaitForSeconds(1f);

        sprite.sortingOrder = 6;
    }

    /// <summary>
    /// Fires by restarting itself: wait 0.3 seconds, trigger Shoot, wait 0.26 seconds, then spawn a
    /// bullet, giving one shot every 0.56 seconds until the object is destroyed.
    /// </summary>
    private IEnumerator StartAttack()
    {
        yield return new WaitForSeconds(0.3f);

        anim.SetTrigger("Shoot");

        yield return new WaitForSeconds(0.26f);

        // bulletPre is fired while the scale x is 1 and bulletPre2 while it is -1; both spawn at
        // firePoint with its rotation.
        if (isFlipped == false)
        {
            audioController.GetComponent<AudioController>().TurretShot();
            Instantiate(bulletPre, firePoint.position, firePoint.rotation);
        }
        else
        {
            audioController.GetComponent<AudioController>().TurretShot();
            Instantiate(bulletPre2, firePoint.position, firePoint.rotation);   
        }

        StartCoroutine(StartAttack());
    }

    private IEnumerator Remove()
    {
        // After 9 seconds of normal display come 13 waits of 0.15 seconds that alternate half and
        // full alpha, so the turret is destroyed about 10.95 seconds after Start, ending half
        // transparent.
        yield return new WaitForSeconds(9f);

        yield return new WaitForSeconds(0.15f);
        gameObject.GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 0.5f);
        yield return new WaitForSeconds(0.15f);
        gameObject.GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 1f);

        yield return new WaitForSeconds(0.15f);
        gameObject.GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 0.5f);
        yield return new WaitForSeconds(0.15f);
        gameObject.GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 1f);

        yield return new WaitForSeconds(0.15f);
        gameObject.GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 0.5f);
        yield return new WaitForSeconds(0.15f);
        gameObject.GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 1f);

        yield return new WaitForSeconds(0.15f);
        gameObject.GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 0.5f);
        yield return new WaitForSeconds(0.15f);
        gameObject.GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 1f);

        yield return new WaitForSeconds(0.15f);
        gameObject.GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 0.5f);
        yield return new WaitForSeconds(0.15f);
        gameObject.GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 1f);

        yield return new WaitForSeconds(0.15f);
        gameObject.GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 0.5f);
        yield return new WaitForSeconds(0.15f);
        gameObject.GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 1f);
        yield return new WaitForSeconds(0.15f);
        gameObject.GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 0.5f);

        Destroy(this.gameObject);
    }

    /// <summary>
    /// This is the shorter removal used when the stone is destroyed. The call inside passes a
    /// GameObject, so it resolves to Unity's Object.Destroy and not to this coroutine.
    /// </summary>
    private IEnumerator Destroy()
    {
        yield return new WaitForSeconds(1f);

       Destroy(this.gameObject);
    }
}
