/*
 * Drives one Rewired-controlled player character in a 2D platformer. Update reads input each
 * frame, tests for ground, and starts shots, bomb throws, turret spawns, pausing and the
 * hold-to-skip story timer. FixedUpdate turns the stored axis value and jump request into
 * Rigidbody2D motion and shapes gravity. Trigger contacts apply damage, knockback, pickups, ice
 * and jail states. Everything shares a LevelController on CameraController (HP, ult charge, pause
 * and story flags), while flags such as hitStunned, justHit and attackOnCD pass state between
 * Update, the triggers and timed coroutines.
 */
using UnityEngine;
using System.Collections;
using Rewired;

public class Tinkerer : MonoBehaviour
{
    /// <summary>
    /// While falling, FixedUpdate adds gravity times (fallMultiplier - 1) per second on top of
    /// normal gravity, so 2.5 adds an extra 1.5 times gravity.
    /// </summary>
    public float fallMultiplier = 2.5f;
    /// <summary>
    /// Used while rising with Jump released, so letting go early cuts the jump short.
    /// </summary>
    public float lowJumpMultiplier = 2.5f;

    /// <summary>
    /// Must carry a LevelController; nearly all shared game state is read and written through
    /// GetComponent on it.
    /// </summary>
    public GameObject CameraController;
    /// <summary>
    /// Must carry an AudioController; every sound in this script goes through it.
    /// </summary>
    public GameObject audioController;

    private Rigidbody2D rb2d;

    /// <summary>
    /// Multiplied by the raw axis value and applied as a force each physics step while under
    /// maxSpeed.
    /// </summary>
    public float moveForce = 365f;
    /// <summary>
    /// Horizontal speed cap, enforced both by withholding force and by clamping velocity.
    /// </summary>
    public float maxSpeed = 5f;
    /// <summary>
    /// Assigned straight to velocity on a jump, not added as a force.
    /// </summary>
    public float jumpForce = 1f;

    /// <summary>
    /// Raw horizontal axis, written in Update and consumed in PlayerMove during FixedUpdate.
    /// </summary>
    private float h;

    [HideInInspector]
    public bool facingRight = true;

    /// <summary>
    /// Shown on attack2CDNum as a countdown, CDNum5 first and CDNum1 last.
    /// </summary>
    public Sprite CDNum1, CDNum2, CDNum3, CDNum4, CDNum5;
    /// <summary>
    /// attack2UI1 marks the bomb as ready; attack2UI2 is shown from the throw until the bomb
    /// cooldown ends.
    /// </summary>
    public Sprite attack2UI1, attack2UI2;

    public GameObject attack2UI, attack2CDNum;


    // movement
    public bool landed;
    public Transform firePoint;
    /// <summary>
    /// bullet1–3 are spawned together when facing right; bullet4–6 when facing left.
    /// </summary>
    public Transform bullet1, bullet2, bullet3;
    public Transform bullet4, bullet5, bullet6;
    public Transform shellSpawn;
    /// <summary>
    /// shell1 is used when facing right and shell2 when facing left.
    /// </summary>
    public Transform shell1;
    public Transform shell2;
    /// <summary>
    /// Shared one-second lock set by both the shot and the bomb throw.
    /// </summary>
    private bool attackOnCD;
    /// <summary>
    /// Five-second bomb lock, cleared at the end of Attack2CD.
    /// </summary>
    private bool attack2OnCD;
    private bool justUlted;
    /// <summary>
    /// Ignores further pickup triggers for 0.5 s after a pickup.
    /// </summary>
    private bool itemPickup;
    /// <summary>
    /// When true, PlayerMove keeps horizontal velocity with no input instead of stopping dead.
    /// </summary>
    private bool onIce;
    /// <summary>
    /// Blocks movement, jumping and the delayed knockback while inside a BoneJail trigger.
    /// </summary>
    private bool trapped;
    public Transform respawn;
    public GameObject gunBlast;
    /// <summary>
    /// isShooting and throwing hold facing fixed during an attack windup.
    /// </summary>
    private bool isShooting;
    private bool throwing;
    public Transform bombSpawn;
    public Transform bombPre;
    public Transform bombPre2;
    public Transform turretPre;
    /// <summary>
    /// Chooses between the right and left prefab variants; it changes only when Flip is triggered
    /// by input.
    /// </summary>
    private bool shootRight;
    /// <summary>
    /// Makes the death sequence start once and stops HitStunOver from clearing the stun flags on a
    /// dying player.
    /// </summary>
    private  bool deathStarted;
    // Ground checking
    public Transform groundCheck;
    /// <summary>
    /// Its layer is switched together with the player's during the post-hit window.
    /// </summary>
    public GameObject groundCheckGO;
    public LayerMask groundLayer;


    /// <summary>
    /// Blocks movement, attacks and jumping; it is set by hits, death and STOP triggers.
    /// </summary>
    private bool hitStunned;
    /// <summary>
    /// Damage gate: while true, the damaging trigger tags are ignored.
    /// </summary>
    private bool justHit;
    private bool grounded;
    // Player Input
    public int playerId;
    private Player player;
    private Animator anim;
    [HideInInspector]
    public bool jump;
    
    /// <summary>
    /// Hold-to-skip timer: buttonTimer starts equal to startTime and grows each held frame.
    /// </summary>
    private float buttonTimer;
    private float startTime;

    public GameObject healEffect;

    private bool onScreen;

    
    private void Awake()
    {
        // playerId must be set before Awake runs, because every input read uses this Rewired
        // player.
        player = ReInput.players.GetPlayer(playerId);
        anim = GetComponent<Animator>();
        rb2d = GetComponent<Rigidbody2D>();
        // The bomb icon starts in its ready state.
        attack2UI.GetComponent<SpriteRenderer>().sprite = attack2UI1;
    }
    private void Start()
    {
        shootRight = true;
    }

    private void OnDrawGizmos()
    {
        // Draw a semitransparent green cube at the transforms position
        Gizmos.color = new Color(0f, 1f, 0f, 0.5f);
        // Editor-only marker: a thin bar 0.8 wide, 0.25 below the transform position.
        Gizmos.DrawCube(new Vector2(transform.position.x, transform.position.y - 0.25f), new Vector2(0.8f, 0.01f));
    }
    private void Update()
    {
        // Checked every frame; deathStarted makes it fire once, and setting both stun flags stops
        // input and further damage while Death runs.
        if (CameraController.GetComponent<LevelController>().player1HP <= 0 && !deathStarted)
        {
            deathStarted = true;
            anim.SetTrigger("Dead");
            hitStunned = true;
            justHit = true;
            StartCoroutine(Death());   
        }

        // Grounded
        grounded = Physics2D.OverlapArea(new Vector2(transform.position.x - 0.4f, transform.position.y + 0.065f), new Vector2(transform.position.x + 0.43f, transform.position.y - 0.1f), groundLayer);

        if (grounded)
        {   
            anim.SetBool("Grounded", true);
        }
        else
        {
            anim.SetBool("Grounded", false);
        }


       


        // Shoot
        if (player.GetButtonDown("Action1"))
        {
            // A press during the story records the start time for the hold check below.
            if (CameraController.GetComponent<LevelController>().storyActive){
                startTime = Time.time;
                buttonTimer = startTime;
            } 
            // The shot is gated by the shared cooldown, stun and pause; Blast spawns the pellets
            // after a short windup.
            if (!attackOnCD && !hitStunned && !CameraController.GetComponent<LevelController>().isPaused)
            {
                StartCoroutine(Blast());
                isShooting = true;
                anim.SetTrigger("Attack");
                attackOnCD = true;
                StartCoroutine(AttackCD());
            }
            
        }
        // The story is skipped after a hold longer than 2 seconds: for example, with startTime 10
        // the timer passes 12 after just over 2 s of held frames, which sets skipStory.
        if (player.GetButton("Action1") && CameraController.GetComponent<LevelController>().storyActive)
        {
            buttonTimer += Time.deltaTime;
            if (buttonTimer > startTime + 2)
            {
                CameraController.GetComponent<LevelController>().skipStory = true;
            }
        }
        if (player.GetButtonUp("Action1") && CameraController.GetComponent<LevelController>().storyActive)
        {
            // Releasing the button resets the timer; the next press re-seeds it anyway.
            buttonTimer = 0;
 
        }
        // Throw Bomb
        if (player.GetButtonDown("Action2") && !attackOnCD && !attack2OnCD && !hitStunned && !CameraController.GetComponent<LevelController>().isPaused)
        {
            attack2UI.GetComponent<SpriteRenderer>().sprite = attack2UI2;
            anim.SetTrigger("Attack2");
            throwing = true;
            StartCoroutine(BombSpawn());
            attackOnCD = true;
            attack2OnCD = true;
            StartCoroutine(AttackCD());
            StartCoroutine(Attack2CD());
        }

        // The ult needs a charge of at least 100; the charge is zeroed before the turret spawns.
        // It is not blocked by hitStunned.
        if (player.GetButtonDown("Action3") && CameraController.GetComponent<LevelController>().p1UltCharge >= 100 && !CameraController.GetComponent<LevelController>().isPaused)
        {
            
            CameraController.GetComponent<LevelController>().p1UltCharge = 0;
            SpawnTurret();
        }
        //If the jump button is pressed and the player is grounded then the player should jump.
        if (player.GetButtonDown("Jump") && grounded && !CameraController.GetComponent<LevelController>().isPaused && !hitStunned && !trapped)
        {
            // Only latched here; PlayerMove performs the jump on the next physics step.
            jump = true;
        }
        // GetAxisRaw gives unsmoothed values, so a digital input jumps straight between -1, 0 and
        // 1.
        h = player.GetAxisRaw("Move Horizontal");
        // Start toggles pause whatever the player's state.
        if(player.GetButtonDown("Start")) {
            CameraController.GetComponent<LevelController>().PauseUnPause();
        }
    }
       
        

    

    void FixedUpdate()
    {
        // Movement is skipped while stunned or trapped, so knockback forces play out, but the
        // gravity shaping below still runs.
        if (!hitStunned && !trapped)
        {
            PlayerMove();
        }

        if (rb2d.velocity.y < 0)
        {
          // Time.deltaTime equals the fixed step inside FixedUpdate: with gravity -9.81 and a 0.02
          // s step, about -0.29 is added to velocity each step.
          rb2d.velocity += Vector2.up * Physics2D.gravity.y * (fallMultiplier - 1)*
                                   Time.deltaTime;
        }
        else if (rb2d.velocity.y > 0 && !player.GetButton("Jump"))
        {
          // Rising with Jump released gets the same extra pull, which shortens the jump.
          rb2d.velocity += Vector2.up * Physics2D.gravity.y * (lowJumpMultiplier - 1)*
                                   Time.deltaTime;
        }
        
    }

    /// <summary>
    /// Called from FixedUpdate unless stunned or trapped; it applies force, clamps speed, flips
    /// facing and performs the latched jump.
    /// </summary>
    private void PlayerMove()
    {
        anim.SetFloat("Speed", Mathf.Abs(h));
        //movement
        if (h * rb2d.velocity.x < maxSpeed)
            rb2d.AddForce(Vector2.right * h * moveForce);

        //Max speed velocity.
        if (Mathf.Abs(rb2d.velocity.x) > maxSpeed)
        {
            // Clamps to maxSpeed while keeping the direction of travel.
            rb2d.velocity = new Vector2(Mathf.Sign(rb2d.velocity.x) * maxSpeed, rb2d.velocity.y);
        }

        if (h > 0 && !facingRight)
        {
            // Facing stays fixed during a shot or throw windup, so Blast and BombSpawn pick
            // prefabs for the direction held when the attack began.
            if (!throwing && !isShooting)
            {
                shootRight = true;
                Flip();
                // tinkFlipped tells LevelController which way this character faces.
                CameraController.GetComponent<LevelController>().tinkFlipped = false;
            }

        }
        else if (h < 0 && facingRight && !throwing && !isShooting)
        {
            shootRight = false;
            CameraController.GetComponent<LevelController>().tinkFlipped = true;
            Flip();
        }


        if (h == 0 && grounded && !onIce)
        {
            // Grounded with no input stops the character instantly, except on ice.
            rb2d.velocity = new Vector2(0f, rb2d.velocity.y);
        }
        //JUMPING
        if (jump)
        {
            anim.SetTrigger("Jump");
            // This replaces the whole velocity, so horizontal speed is zero for this step until
            // later force rebuilds it.
            rb2d.velocity = Vector2.up * jumpForce;
            jump = false;
        }
    }




    private void Flip()
    {
        // Negating the x scale mirrors the sprite and any child transforms.
        facingRight = !facingRight;
        Vector3 theScale = transform.localScale;
        theScale.x *= -1;
        transform.localScale = theScale;
    }

    private void SpawnTurret()
    {
        // The turret has no left/right variant and spawns at the bomb spawn point.
        Instantiate(turretPre, bombSpawn.position, bombSpawn.rotation);
    }


    private IEnumerator BombSpawn()
    {
        // After a 0.5 s windup the bomb spawns only if not stunned, so a hit during the windup
        // cancels it while both cooldowns keep running.
        yield return new WaitForSeconds(0.5f);
        throwing = false;
        if (!hitStunned)
        {
            audioController.GetComponent<AudioController>().BombToss();
            if (shootRight)
            {
                Instantiate(bombPre, bombSpawn.position, bombSpawn.rotation);
            }
            else
            {
                Instantiate(bombPre2, bombSpawn.position, bombSpawn.rotation);
            }
        }

    }
    
    private IEnumerator Blast()
    {
        // 0.15 s windup, then three pellets at once and, 0.35 s later, a shell; a hit during the
        // windup cancels both. shootRight is read separately for the pellets and the shell.
        yield return new WaitForSeconds(.15f);
        isShooting = false;
        if (!hitStunned)
        {
            audioController.GetComponent<AudioController>().ShotGun1();
            if (shootRight)
            {
                Instantiate(bullet1, firePoint.position, firePoint.rotation);
                Instantiate(bullet2, firePoint.position, firePoint.rotation);
                Instantiate(bullet3, firePoint.position, firePoint.rotation);
            }
            else
            {
                Instantiate(bullet4, firePoint.position, firePoint.rotation);
                Instantiate(bullet5, firePoint.position, firePoint.rotation);
                Instantiate(bullet6, firePoint.position, firePoint.rotation);
            }
            yield return new WaitForSeconds(.35f);
            audioController.GetComponent<AudioController>().ShotGun2();
            if (shootRight)
            {
                Instantiate(shell1, shellSpawn.position, shellSpawn.rotation);
            }
            else
            {
                Instantiate(shell2, shellSpawn.position, shellSpawn.rotation);
            }
        }    
    }

    private IEnumerator AttackCD()
    {
        // Clears the shared lock used by both the shot and the bomb.
        yield return new WaitForSeconds(1f);
        attackOnCD = false;
    }

    private IEnumerator Attack2CD()
    {
        // Five one-second steps show 5 down to 1, then the number is cleared and the icon
        // restored, 5 s in all.
        attack2CDNum.GetComponent<SpriteRenderer>().sprite = CDNum5;
        yield return new WaitForSeconds(1f);
        attack2CDNum.GetComponent<SpriteRenderer>().sprite = CDNum4;
        yield return new WaitForSeconds(1f);
        attack2CDNum.GetComponent<SpriteRenderer>().sprite = CDNum3;
        yield return new WaitForSeconds(1f);
        attack2CDNum.GetComponent<SpriteRenderer>().sprite = CDNum2;
        yield return new WaitForSeconds(1f);
        attack2CDNum.GetComponent<SpriteRenderer>().sprite = CDNum1;
        yield return new WaitForSeconds(1f);
        attack2CDNum.GetComponent<SpriteRenderer>().sprite = null;
        attack2UI.GetComponent<SpriteRenderer>().sprite = attack2UI1;
        attack2OnCD = false;
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        // Each tag is tested in its own if, independently of the others.
        if(col.gameObject.tag == "IceGround")
        {
            onIce = true;
        }
        if (col.gameObject.tag == "BoneJail")
        {
            // Zeroing Speed stops the run animation, since PlayerMove, which sets it, is skipped
            // while trapped.
            anim.SetFloat("Speed", 0);
            trapped = true;
        }
        if (col.gameObject.tag == "EnemyAttack1" && !justHit)
        {
            // justHit blocks all damaging tags until HitStunOver finishes, about 1.7 s later.
            justHit = true;
            hitStunned = true;
            anim.SetTrigger("Hit");
            CameraController.GetComponent<LevelController>().player1HP -= 5;
            StartCoroutine(HitStunOver());

            // The knockback side comes from the x positions; when they are equal, both knockback
            // coroutines start.
            if (this.transform.position.x >= (col.gameObject.transform.position.x))
            {
                
                StartCoroutine(KnockBackRight());
            }
            if (this.transform.position.x <= (col.gameObject.transform.position.x))
            {
                StartCoroutine(KnockBackLeft());
            }
        }
        if (col.gameObject.tag == "EnemyAttack2" && !justHit)
        {

            justHit = true;
            hitStunned = true;
            anim.SetTrigger("Hit");
            // EnemyAttack2 works like EnemyAttack1 but deals 10 damage.
            CameraController.GetComponent<LevelController>().player1HP -= 10;
            StartCoroutine(HitStunOver());

            if (this.transform.position.x >= (col.gameObject.transform.position.x))
            {
                StartCoroutine(KnockBackRight());
            }
            if (this.transform.position.x <= (col.gameObject.transform.position.x))
            {
                StartCoroutine(KnockBackLeft());
            }
        }

        // Same handling and damage as EnemyAttack2.
        if (col.gameObject.tag == "GobBombExplode" && !justHit)
        {
            justHit = true;
            hitStunned = true;
            anim.SetTrigger("Hit");
            CameraController.GetComponent<LevelController>().player1HP -= 10;
            StartCoroutine(HitStunOver());

            if (this.transform.position.x >= (col.gameObject.transform.position.x))
            {
                StartCoroutine(KnockBackRight());
            }
            if (this.transform.position.x <= (col.gameObject.transform.position.x))
            {
                StartCoroutine(KnockBackLeft());
            }
        }

        if (col.gameObject.tag == "SmallUltPot" && !itemPickup)
        {
            itemPickup = true;
            anim.SetTrigger("PickUp");
            // Not capped here: 95 plus 10 gives 105, which still meets the ult's 100 threshold.
            CameraController.GetComponent<LevelController>().p1UltCharge += 10;
            audioController.GetComponent<AudioController>().PlayPotion();
            StartCoroutine(ItemPickupOver());
        }
        if (col.gameObject.tag == "LargeUltPot" && !itemPickup)
        {
            itemPickup = true;
            anim.SetTrigger("PickUp");
            CameraController.GetComponent<LevelController>().p1UltCharge = 100;
            audioController.GetComponent<AudioController>().PlayPotion();
            StartCoroutine(ItemPickupOver());
        }
        if (col.gameObject.tag == "LargeHealthPot" && !itemPickup)
        {
            itemPickup = true;
            anim.SetTrigger("PickUp");
            healEffect.SetActive(true);
            // Sets HP to 80 outright.
            CameraController.GetComponent<LevelController>().player1HP = 80;
            audioController.GetComponent<AudioController>().PlayPotion();
            StartCoroutine(ItemPickupOver());
        }
        if (col.gameObject.tag == "SmallHealthPot" && !itemPickup)
        {
            itemPickup = true;
            anim.SetTrigger("PickUp");
            healEffect.SetActive(true);
            audioController.GetComponent<AudioController>().PlayPotion();
            // Adds 20 and caps at 80: 70 becomes 90, then 80.
            CameraController.GetComponent<LevelController>().player1HP += 20;
            if (CameraController.GetComponent<LevelController>().player1HP > 80)
            {
                CameraController.GetComponent<LevelController>().player1HP = 80;
            }

            StartCoroutine(ItemPickupOver());
        }
        // Spikes deal damage without setting justHit or starting a stun, so each new contact costs
        // 5 HP while not already in a hit window.
        if (col.gameObject.tag == "Spikes" && !justHit)
        {
            anim.SetTrigger("Hit");
            audioController.GetComponent<AudioController>().Spikes();
            CameraController.GetComponent<LevelController>().player1HP -= 5;
            if (this.transform.position.y >= (col.gameObject.transform.position.y))
            {
                // Above the spikes the player is pushed up; below them, down and to the right.
                rb2d.AddForce(Vector2.up * 1800);
            }
            if (this.transform.position.y <= (col.gameObject.transform.position.y))
            {
                rb2d.AddForce(Vector2.down * 1400);
                rb2d.AddForce(Vector2.right * 300);
            }
        }

        // Falling into a hole costs 10 HP and teleports to the respawn point, with no justHit
        // check.
        if (col.gameObject.tag == "Respawn")
        {
            audioController.GetComponent<AudioController>().FallHole();
            CameraController.GetComponent<LevelController>().player1HP -= 10;
            transform.position = respawn.position;
            anim.SetTrigger("Hit");
        }

        if (col.gameObject.tag == "EneKB" && !justHit)
        {
            justHit = true;
            hitStunned = true;
            anim.SetTrigger("Hit");
            CameraController.GetComponent<LevelController>().player1HP -= 10;
            StartCoroutine(HitStunOver());
            // Forces apply at once without zeroing velocity, unlike the delayed knockback
            // coroutines.
            if (this.transform.position.x >= (col.gameObject.transform.position.x))
            {
                rb2d.AddForce(Vector2.right * 750);
                rb2d.AddForce(Vector2.up * 400);
            }
            if (this.transform.position.x <= (col.gameObject.transform.position.x))
            {
                rb2d.AddForce(Vector2.left * 750);
                rb2d.AddForce(Vector2.up * 400);
            }
        }
        if (col.gameObject.tag == "STOP")
        {
    
            // STOP and GO set hitStunned directly; an active HitStunOver can still clear a STOP
            // stun when its timer reaches that point.
            hitStunned = true;
            anim.SetFloat("Speed", 0);
        }
        if (col.gameObject.tag == "GO")
        {
            hitStunned = false;
        }


    }

 

    private void OnTriggerExit2D(Collider2D col)
    {

        // Exiting the trigger undoes the state set on entry.
        if (col.gameObject.tag == "IceGround")
        {
            onIce = false;
        }
        if (col.gameObject.tag == "BoneJail")
        {
            trapped = false;
        }
    }

    private IEnumerator ItemPickupOver ()
    {
        // Unlocks pickups after 0.5 s and hides the heal effect at 1 s, even for pickups that
        // never showed it.
        yield return new WaitForSeconds(0.5f);
        itemPickup = false;
        yield return new WaitForSeconds(0.5f);
        healEffect.SetActive(false);
    }

    private IEnumerator HitStunOver()

    {
        // Damage window: the layer is set to 28 at once, hitStunned clears after 0.7 s, then
        // justHit and layer 8 are restored after 1.7 s. The sprite alternates half and full alpha
        // every 0.1 s.
        audioController.GetComponent<AudioController>().PlayerHit2();
        this.gameObject.layer = 28;
        groundCheckGO.layer = 28;
        yield return new WaitForSeconds(0.2f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, .5f);
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 1f);
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, .5f);
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 1f);
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, .5f);
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 1f);
        // A dying player stays stunned.
        if (!deathStarted){
            hitStunned = false;
        }
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, .5f);
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 1f);
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, .5f);
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 1f);
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, .5f);
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 1f);
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, .5f);
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 1f);
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, .5f);
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 1f);

        if (!deathStarted){
            justHit = false;
        }
        // The player and ground-check layers are restored together.
        this.gameObject.layer = 8;
        groundCheckGO.layer = 8;

    
    }

    private IEnumerator KnockBackRight()
    {
        // Waits 0.1 s; it is skipped if trapped, and velocity is zeroed so the push does not add
        // to existing motion.
        yield return new WaitForSeconds(0.1f);
        if (!trapped)
        {
            rb2d.velocity = Vector2.zero;
            rb2d.AddForce(Vector2.right * 450);
            rb2d.AddForce(Vector2.up * 200);
        }
    }

    private IEnumerator KnockBackLeft()
    {
        // Mirror of KnockBackRight, pushing left.
        yield return new WaitForSeconds(0.1f);
        if (!trapped)
        {
            rb2d.velocity = Vector2.zero;
            rb2d.AddForce(Vector2.left * 450);
            rb2d.AddForce(Vector2.up * 200);
        }
    }


    private void OnBecameInvisible()
    {
        Debug.Log("invisible");
        onScreen = false;
        // Started by name so that OnBecameVisible can stop it by the same name.
        StartCoroutine("CheckOnScreen");
    }

    void OnBecameVisible()
    {
        onScreen = true;
        StopCoroutine("CheckOnScreen");
    }

    private IEnumerator CheckOnScreen()
    {
        // The character is killed after 0.75 s out of every camera's view; setting HP to 0 makes
        // Update start the death sequence.
        yield return new WaitForSeconds(0.75f);
        if (!onScreen)
        {
            CameraController.GetComponent<LevelController>().player1HP = 0;
        }
    }

    private IEnumerator Death()
    {
        // Waits 2 s, then flags the death to LevelController and destroys the object, which also
        // ends its running coroutines.
        audioController.GetComponent<AudioController>().PlayerDeath();
        yield return new WaitForSeconds(2f);
        CameraController.GetComponent<LevelController>().player1Dead = true;
        Destroy(gameObject);
    }



}
