/*
 * Drives a floating boss that drifts toward the nearer living player, turns to face it, and lashes
 * out when a player enters its trigger. Start holds it stunned while FadeIn raises its alpha, and
 * Update frees it once the level camera reports that the fight has begun. The trigger and
 * collision handlers subtract damage by attack tag and start AfterHit, which pauses movement, then
 * speeds the boss up in a short attack before restoring normal speed. Update clamps HP at two
 * thresholds to summon ghosts and, at zero, starts RemoveBody, which grants rewards and destroys
 * the object. FindTarget reschedules itself every second to re-pick the target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class Banshee : MonoBehaviour
{
    public GameObject audioController;

    Rigidbody2D rb2d; 

    /// <summary>
    /// Starting health; the 140 and 90 thresholds in Update are checked against this.
    /// </summary>
    int HP = 210;
    /// <summary>
    /// Base drift speed in units per second; AfterHit and the Attack2 branch raise it for a while,
    /// and AfterHit sets it back to this value.
    /// </summary>
    float moveSpeed = 2.6f;

    bool attackOnCD = false;
    /// <summary>
    /// Cooldown gate for the Attack2 swing in LateUpdate, cleared by AttackCD2.
    /// </summary>
    bool attackOnCD2 = false;
    bool isAttacking = false;
    /// <summary>
    /// While true, LateUpdate skips movement; AfterHit holds it for 0.75 s after a hit.
    /// </summary>
    bool hitStun = false;
    /// <summary>
    /// While true, most damage tags are ignored; AfterHit holds it for 1.06 s, longer than hitStun.
    /// </summary>
    bool justHit = false;
    bool glowOn = false;
    public Transform Points;

    Animator anim;
    bool removingBody = false;
    bool isFlipped = false;
    GameObject player1;
    public GameObject player2;
    public GameObject CameraController;
    float distanceP1;
    float distanceP2;
    public GameObject target;
    public GameObject hitBox;
    bool stunned = false;
    bool frozen;
    bool inFlame = false;
    bool inAttackRange = false;
    bool deathStarted;

    bool grounded = false;

    bool g1Spawned = false;
    bool g2Spawned = false;
    bool g3Spawned = false;
    bool g4Spawned = false;

    public Transform stone;
    public GameObject ghostPre;
    public GameObject ghostPreL;
    public Transform ghostSpawn1;
    public Transform ghostSpawn2;
    public Transform ghostSpawn3;
    public Transform ghostSpawn4;

    bool startFight = false;
    bool fadedIn = false;

    // Start is called before the first frame update
    void Start()
    {
        // Kept stunned until Update sees Lvl4Cam.bossFightStarted, so the boss neither moves nor
        // turns during the intro.
        stunned = true;
        rb2d = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        StartCoroutine(FadeIn());
        StartCoroutine(FindTarget());
    }

    // Update is called once per frame
    void Update()
    {
         if(CameraController.GetComponent<Lvl4Cam>().bossFightStarted && !startFight)
        {
            startFight = true;
            stunned = false;
        }
        // Each threshold clamps HP and spawns one ghost, so a large hit cannot carry past it.
        // Example: at 150, a PlayerAttack4 (100) leaves 50, which is raised to 140 with one ghost,
        // not to 90; the 90 check then fails that frame because HP is 140.
        if(HP < 140 && !g3Spawned)
        {
            HP = 140;
            g3Spawned = true;
            SpawnGhost();
        }
        if(HP < 90 && !g4Spawned)
        {
            HP = 90;
            g4Spawned = true;
            SpawnGhost();
        }
        // Death runs once: deathStarted blocks re-entry and all damage handlers, while stunned and
        // isAttacking stop movement and keep the sprite opaque.
        if (HP <= 0 && !deathStarted) 
        {
            rb2d.Sleep();
            hitBox.SetActive(false);
            deathStarted = true;
            stunned = true;
            isAttacking = true;
            attackOnCD = true;

            anim.SetTrigger("Dead");
            CameraController.GetComponent<Lvl4Cam>().bansheeDead = true;
            gameObject.layer = 21;
            StartCoroutine(RemoveBody());
        }
        
        
    }

    void LateUpdate()
    {
        if (!hitStun && !stunned && !deathStarted)
        {
            // Moves a fixed distance per frame straight at the target, ignoring physics velocity.
            float step = moveSpeed * Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, target.transform.position, step);
            
        }

        // isFlipped becomes true when the target is at or left of the boss, so a flipped boss
        // faces left.
        if (transform.position.x >= target.transform.position.x && !isFlipped && !stunned && !deathStarted)
        {
            Flip();
        }

        if (transform.position.x <= target.transform.position.x && isFlipped && !stunned && !deathStarted)
        {
            Flip();
        }

        if (isAttacking || inFlame)
        {
            // The boss is drawn at 0.63 alpha by default and fully opaque while attacking or
            // inside BlueFlame. Once FadeIn is over this runs every frame, so any color set
            // elsewhere is overwritten here.
            GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 1f);
        }
        else if (fadedIn)
            GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 0.63f);

        // Fires whenever a player is inside the trigger and the cooldown is clear. The speed
        // raised here is lowered to 3 by AttackCD2 and only goes back to 2.6 when an AfterHit
        // sequence finishes.
        if(inAttackRange && !attackOnCD2 && !hitStun && !stunned && !deathStarted)
        {
            attackOnCD2 = true;
            anim.SetTrigger("Attack2");
            moveSpeed = 5f;
            StartCoroutine(AttackCD2());
        }
        
    }

    void OnTriggerEnter2D(Collider2D col)
    {

        // Player overlap only marks range; the attack itself is started from LateUpdate.
        if (col.gameObject.tag == "Player1" || col.gameObject.tag == "Player2")
        {
            inAttackRange = true;
        }

        // While inside BlueFlame the hit box is enabled and the boss drawn fully opaque, and
        // OnTriggerExit2D undoes both.
        if (col.gameObject.tag == "BlueFlame")
        {
            hitBox.SetActive(true);
            GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 1f);
            inFlame = true;
        }

        if (col.gameObject.tag == "PlayerAttack1" && !justHit && !deathStarted)
        {
            anim.SetTrigger("Hit");
            HP = HP - 20;
            StartCoroutine(AfterHit());
        }

        if (col.gameObject.tag == "RogueDash" && !justHit && !deathStarted)
        {
            anim.SetTrigger("Hit");
            HP = HP - 20;
            StartCoroutine(AfterHit());
        }

        if (col.gameObject.tag == "PlayerAttack2" && !justHit && !deathStarted)
        {
            anim.SetTrigger("Hit");
            HP = HP - 30;
            StartCoroutine(AfterHit());
        }

        if (col.gameObject.tag == "PlayerAttack4" && !justHit && !deathStarted)
        {
            HP = HP - 100;
            anim.SetTrigger("Hit");
            StartCoroutine(AfterHit());
        }

        if (col.gameObject.tag == "UltStun" && !justHit && !deathStarted)
        {
            stunned = true;
            anim.SetBool("Stunned", true);
            StartCoroutine(Stun());
        }

        if (col.gameObject.tag == "GobBombExplode" && !justHit && !deathStarted)
        {
            anim.SetTrigger("Hit");
            HP = HP - 20;
            StartCoroutine(AfterHit());
        }

        // IceNova does not check justHit, so it lands even during another hit's recovery and
        // starts a second AfterHit alongside the first.
        if (col.gameObject.tag == "IceNova" && !deathStarted)
        {
            HP = HP - 20;
            anim.SetTrigger("Hit");
            hitStun = true;
            StartCoroutine(AfterHit());
        }

        if (col.gameObject.tag == "BarbAttack2" && !justHit && !deathStarted)
        {
            HP = HP - 40;
            anim.SetTrigger("Hit");
            StartCoroutine(AfterHit());
        }

        if (col.gameObject.tag == "RogueStab" && !justHit && !deathStarted)
        {
            anim.SetTrigger("Hit");
            HP = HP - 20;
            StartCoroutine(AfterHit());
            // Knockback pushes the boss away from the stabbing object: 3500 sideways plus 1500
            // upward.
            if (transform.position.x >= col.gameObject.transform.position.x)
            {

                rb2d.AddForce(Vector2.right * 3500);
                rb2d.AddForce(Vector2.up * 1500);
            }

            if (transform.position.x <= col.gameObject.transform.position.x)
            {

                rb2d.AddForce(Vector2.left * 3500);
                rb2d.AddForce(Vector2.up * 1500);
            }
        }

        // Layer 9 contacts set grounded; OnTriggerExit2D clears it.
        if (col.gameObject.layer == 9)
        {
            grounded = true;
        }

    }

    /// <summary>
    /// UltStun freezes the boss for 1.25 s. Stun and the Stunned animator flag are released here.
    /// </summary>
    IEnumerator Stun()
    {
        anim.SetTrigger("Scream");
        yield return new WaitForSeconds(1.25f);
        stunned = false;
        anim.SetBool("Stunned", false);
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player1" || col.gameObject.tag == "Player2")
        {
            inAttackRange = false;
        }

        if (col.gameObject.layer == 9)
        {
            grounded = false;
        }

         if (col.gameObject.tag == "BlueFlame")
        {
            hitBox.SetActive(false);
            GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 0.63f);
            inFlame = false;
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // ShieldBash arrives as a physical collision, not a trigger, and also cancels the boss's
        // current velocity.
        if (collision.gameObject.tag == "ShieldBash" && !justHit && !deathStarted)
        {
            HP = HP - 20;
            anim.SetTrigger("Hit");
            rb2d.velocity = Vector3.zero;
            StartCoroutine(AfterHit());
        }
    }

    void SpawnGhost()
    {
        // The integer overload excludes the upper bound, so rand is 0 to 3, one case per spawn
        // point; spawns 2 and 4 use the ghostPreL prefab.
        int rand = Random.Range(0, 4);
        if(rand == 0)
        {
            Instantiate(ghostPre, ghostSpawn1.position, ghostSpawn1.rotation);
            Debug.Log("GHOST");
        }
        if(rand == 1)
        {
            Instantiate(ghostPreL, ghostSpawn2.position, ghostSpawn2.rotation);
            Debug.Log("GHOST");
        }
        if(rand == 2)
        {
            Instantiate(ghostPre, ghostSpawn3.position, ghostSpawn3.rotation);
            Debug.Log("GHOST");
        }
        if(rand == 3)
        {
            Instantiate(ghostPreL, ghostSpawn4.position, ghostSpawn4.rotation);
            Debug.Log("GHOST");
        }
    }

    /// <summary>
    /// Timeline from the hit: movement stops until 0.75 s, hits are ignored until 1.06 s, then the
    /// Attack trigger fires with speed 4.5 and full opacity until 2.06 s, when speed returns to
    /// 2.6.
    /// </summary>
    IEnumerator AfterHit()
    {
        //AudioController
        audioController.GetComponent<AudioController>().PlayHit1();
        justHit = true;
        hitStun = true;
        yield return new WaitForSeconds(0.75f);
        hitStun = false;
        yield return new WaitForSeconds(0.31f);
        justHit = false;
        anim.SetTrigger("Attack");
        moveSpeed = 4.5f;
        isAttacking = true;
        yield return new WaitForSeconds(1f);
        isAttacking = false;
        moveSpeed = 2.6f;
    }


    /// <summary>
    /// After 0.15 s, unless the boss is hit-stunned or dying, stops the body and pushes it with 500
    /// force toward the side it faces, left when flipped.
    /// </summary>
    IEnumerator AttackCharge()
    {
        yield return new WaitForSeconds(0.15f);
        if (!hitStun && !deathStarted)
        {
            audioController.GetComponent<AudioController>().LancerA1();
            rb2d.velocity = Vector2.zero; 
            if (isFlipped)
            {
                rb2d.AddForce(Vector2.left * 500);
            }
            else
            {
                rb2d.AddForce(Vector2.right * 500);
            }
        }
    }

    /// <summary>
    /// Speed drops to 3 after 0.3 s; the cooldown clears 1.25 s later, 1.55 s after the start.
    /// </summary>
    IEnumerator AttackCD()
    {
        yield return new WaitForSeconds(0.3f);
        moveSpeed = 3f;
        yield return new WaitForSeconds(1.25f);
        attackOnCD = false;
    }

    /// <summary>
    /// Same pattern as AttackCD with a shorter first wait: speed 3 at 0.15 s, cooldown clear at 1.4
    /// s.
    /// </summary>
    IEnumerator AttackCD2()
    {
        yield return new WaitForSeconds(0.15f);
        moveSpeed = 3f;
        yield return new WaitForSeconds(1.25f);
        attackOnCD2 = false;
    }

    


    /// <summary>
    /// Steps alpha 0.1 to 0.5 every 0.075 s, then to 0.63 at 0.45 s; setting fadedIn afterwards
    /// lets LateUpdate hold 0.63 from then on.
    /// </summary>
    IEnumerator FadeIn()
    {
        yield return new WaitForSeconds(0.075f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 0.1f);
        yield return new WaitForSeconds(0.075f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 0.2f);
        yield return new WaitForSeconds(0.075f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 0.3f);
        yield return new WaitForSeconds(0.075f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 0.4f);
        yield return new WaitForSeconds(0.075f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 0.5f);
        yield return new WaitForSeconds(0.075f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 0.63f);
        fadedIn = true;
        yield return new WaitForSeconds(0.8f);
        anim.SetTrigger("Scream");
        yield return new WaitForSeconds(0.15f);
        audioController.GetComponent<AudioController>().BansheeDead();
    }


    /// <summary>
    /// A dead player's distance is set to 1000 so the living one wins the comparison; on a tie
    /// player1 is chosen. The coroutine restarts itself after one second, so the target is
    /// re-picked once per second for the object's lifetime.
    /// </summary>
    IEnumerator FindTarget()
    {
        if (CameraController.GetComponent<LevelController>().player1Dead == false )
        {
            player1 = GameObject.FindGameObjectWithTag("Player1");
        }
        else
        {
            player1 = null;
        }
        

        if (CameraController.GetComponent<LevelController>().player2Dead == false)
        {
            player2 = GameObject.FindGameObjectWithTag("Player2");
        }
        else
        {
            player2 = null;
        }

        if (CameraController.GetComponent<LevelController>().player1Dead == false)
        {
            distanceP1 = Vector3.Distance(transform.position, player1.transform.position);
        }
        else
            distanceP1 = 1000;


        if (CameraController.GetComponent<LevelController>().player2Dead == false)
        {
            distanceP2 = Vector3.Distance(transform.position, player2.transform.position);
        }
        else
            distanceP2 = 1000;



        if(distanceP1 <= distanceP2)
        {
            target = player1;
        }
        else
            target = player2;
        yield return new WaitForSeconds(1f);
        StartCoroutine(FindTarget());
    }

    /// <summary>
    /// Toggles isFlipped together with the rotation; LateUpdate uses isFlipped to decide when to
    /// turn back, and AttackCharge uses it for the push direction.
    /// </summary>
    void Flip()
    {
        Quaternion rotator = transform.rotation;

        if (!isFlipped)
        {
            rotator.y = 180;
            isFlipped = true;
        }
        else
        {
            rotator.y = (0);
            isFlipped = false;
        }
        // Zeroes the x component so only the y value written above changes the facing.
        rotator.x = (0);

        transform.rotation = rotator;
    }

    /// <summary>
    /// Releases the players' stop flag on LevelController after 2 s.
    /// </summary>
    IEnumerator BossIntro()
    {
        yield return new WaitForSeconds(2f);
        CameraController.GetComponent<LevelController>().playersStop = false;
    }

    /// <summary>
    /// Rewards are granted once at death: 10 ultimate charge per player and 500 score. The stone
    /// drops at 1.25 s and the object is destroyed at 3.25 s.
    /// </summary>
    IEnumerator RemoveBody()
    {
        removingBody = true;
        CameraController.GetComponent<LevelController>().p1UltCharge += 10f;
        CameraController.GetComponent<LevelController>().p2UltCharge += 10f;
        CameraController.GetComponent<LevelController>().currentScore += 500;
        yield return new WaitForSeconds(0.25f);
        audioController.GetComponent<AudioController>().BansheeDead();
        yield return new WaitForSeconds(1f);
        Instantiate(stone, transform.position, transform.rotation);
        yield return new WaitForSeconds(2f);
        Destroy(gameObject);
    }
}
