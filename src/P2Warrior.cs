/*
 * Drives player two's fighter in a Unity 2D scene. Each frame it reads this player's Rewired
 * input, starts attacks, the ult and jump requests, and FixedUpdate then applies movement and
 * extra gravity. Health, ult charge, pause and story state live on the LevelController component
 * of CameraController, which this script both reads and writes. Cooldowns, hit stun, knockback and
 * pickups run as coroutines that set and clear private flags, and those flags gate input in Update
 * and movement in FixedUpdate. When HP reaches zero, a death coroutine marks the player dead and
 * destroys the object.
 */
using System.Collections;
using System.Collections.Generic;
using Rewired;
using UnityEngine;

public class P2Warrior : MonoBehaviour
{
    /// <summary>
    /// This is the P2Warrior Controller
    /// </summary>

    public float fallMultiplier = 2.5f;
    /// <summary>
    /// FixedUpdate uses this and fallMultiplier as (multiplier - 1) times gravity, so 2.5 adds 1.5
    /// times gravity each step on top of the gravity the physics engine already applies.
    /// </summary>
    public float lowJumpMultiplier = 2.5f;
    /// <summary>
    /// Pushed each physics step only while speed along the input direction is below maxSpeed.
    /// </summary>
    public float moveForce = 365f;
    /// <summary>
    /// Limits horizontal speed in two ways: it gates moveForce and it hard-clamps velocity.x in
    /// PlayerMove.
    /// </summary>
    public float maxSpeed = 5f;
    /// <summary>
    /// Used as a velocity, not a force: PlayerMove replaces the whole velocity with this value
    /// straight up.
    /// </summary>
    public float jumpForce = 1f;

    /// <summary>
    /// Read only in Awake to fetch the Rewired player, so changing it later has no effect.
    /// </summary>
    public int playerId = 1;
    /// <summary>
    /// Changed only by Flip and must stay in step with the sign of localScale.x.
    /// </summary>
    [HideInInspector] public bool facingRight = true;
    /// <summary>
    /// Must carry a LevelController, since nearly every method reads or writes it.
    /// </summary>
    public GameObject CameraController;
    public GameObject audioController;
    /// <summary>
    /// Saved when a shake starts and restored by StopShake.
    /// </summary>
    private Vector3 originalCameraPosition;
    private float shakeAmount = 0;
    public Camera mainCam;

    public GameObject cam;
    Rigidbody2D rb2d;
    /// <summary>
    /// Raw horizontal axis, read in Update and used in FixedUpdate.
    /// </summary>
    private float h;
    /// <summary>
    /// CDNum5 down to CDNum1 are shown in turn by Attack2CD as a five second countdown.
    /// </summary>
    public Sprite CDNum1;
    public Sprite CDNum2;
    public Sprite CDNum3;
    public Sprite CDNum4;
    public Sprite CDNum5;
    public GameObject attack2CDNum;
    public Sprite attack2UI1;
    public Sprite attack2UI2;
    public GameObject attack2UI;
    /// <summary>
    /// Set by IceGround triggers; while true, PlayerMove skips the idle braking and the fighter
    /// slides.
    /// </summary>
    private bool onIce;
    /// <summary>
    /// Set while inside a BoneJail trigger; blocks movement, jumping and delayed knockback.
    /// </summary>
    private bool trapped;
    /// <summary>
    /// Shared by all three abilities, so any attack blocks every other for 0.6 s.
    /// </summary>
    private bool attackOnCD;
    /// <summary>
    /// Cooldown of the shield bash alone, which lasts 5 s.
    /// </summary>
    private bool attack2OnCD;
    /// <summary>
    /// Set by UltDown after the downward push; Update then waits for ground to finish the ult.
    /// </summary>
    private bool justUlted;
    /// <summary>
    /// Pickup lockout of 0.5 s, so only the first potion touched in that window counts.
    /// </summary>
    private bool itemPickup;
    /// <summary>
    /// True during the 0.3 s bash windup; it freezes facing so the projectile matches the direction
    /// at the press.
    /// </summary>
    private bool shooting;
    public Transform respawn;
    public GameObject ultStun;
    public Transform ultEffSpawn1;
    public Transform ultEffSpawn2;
    public Transform ultEff1;
    public Transform sbSpawn;
    public Transform shieldBashPre;
    public Transform shieldBashPre2;
    /// <summary>
    /// Picks which bash prefab spawns; it changes only when PlayerMove flips while not shooting.
    /// </summary>
    private bool shootRight;
    public Transform groundCheck;
    public GameObject groundCheckGO;
    public LayerMask groundLayer;
    /// <summary>
    /// Blocks movement and attacks; set by hits, STOP triggers and death.
    /// </summary>
    private bool hitStunned;
    /// <summary>
    /// Hit invulnerability window; HitStunOver clears it after 1.5 s unless death has started.
    /// </summary>
    private bool justHit;
    bool grounded = false;
    Player player;
    Animator anim;
    /// <summary>
    /// Jump request from Update; it stays set until PlayerMove runs and uses it.
    /// </summary>
    [HideInInspector] public bool jump;
    /// <summary>
    /// With startTime, times how long Action1 is held during a story.
    /// </summary>
    float buttonTimer;
    float startTime;
    public GameObject healEffect;
    private bool deathStarted;
    /// <summary>
    /// Makes the fighter ignore tagged enemy attacks from the ult press until 0.75 s after landing.
    /// </summary>
    private bool ulting;
    /// <summary>
    /// Tracks renderer visibility for CheckOnScreen.
    /// </summary>
    private bool onScreen;

    void Awake()
    {
        // Get the Rewired Player object for this player.
        player = ReInput.players.GetPlayer(playerId);
        anim = GetComponent<Animator>();
        rb2d = GetComponent<Rigidbody2D>();

        // Starts on the ready icon; attack2UI2 is shown while the bash cools down.
        attack2UI.GetComponent<SpriteRenderer>().sprite = attack2UI1;

        // Camera.main is the fallback for the camera used by the shake methods.
        if (mainCam == null)
        {
            mainCam = Camera.main;
        }
    }

    void Start()
    {
        // Matches the default facingRight of true.
        shootRight = true;
    }

    void OnDrawGizmos()
    {
        //Draw a cube where the OverlapBox is (positioned where your GameObject is as well as a size)
        Gizmos.color = new Color(0.0f, 1.0f, 0.0f, 0.5f);
        // Drawn in the editor only; the grounded test in Update uses its own area, so editing one
        // does not move the other.
        Gizmos.DrawCube(new Vector2(transform.position.x, transform.position.y + 0.07f), new Vector2(0.8f, 0.01f));
    }

    void Update()
    {
        // deathStarted makes this run once. Setting hitStunned and justHit blocks input and
        // further hits, and HitStunOver checks deathStarted before it clears either.
        if (CameraController.GetComponent<LevelController>().player2HP <= 0 && !deathStarted)
        {
            deathStarted = true;
            anim.SetTrigger("Dead");
            hitStunned = true;
            justHit = true;
            StartCoroutine(Death());
        }
        // Grounded Check
        grounded = Physics2D.OverlapArea(new Vector2(transform.position.x - 0.31f, transform.position.y + 0.065f), new Vector2(transform.position.x + 0.31f, transform.position.y - 0.10f), groundLayer);
        // grounded comes from an area 0.62 wide, from 0.065 above to 0.10 below the pivot, tested
        // against groundLayer. It is mirrored into the animator each frame.
        if (grounded)
        {
            anim.SetBool("Grounded", true);
        }
        else
        {
            anim.SetBool("Grounded", false);
        }

        // Attacks and abilities
        if (player.GetButtonDown("Action1"))
        {
            // In a story a press starts the hold timer. The attack below can still fire if its
            // conditions hold.
            if (CameraController.GetComponent<LevelController>().storyActive)
            {
                startTime = Time.time;
                buttonTimer = startTime;
            }
            if (!attackOnCD && !hitStunned && !CameraController.GetComponent<LevelController>().isPaused)
            {


                audioController.GetComponent<AudioController>().PlayKnightA1();
                anim.SetTrigger("Attack");
                attackOnCD = true;
                StartCoroutine(AttackCD());
            }
        }

        if (player.GetButton("Action1") && CameraController.GetComponent<LevelController>().storyActive)
        {
            buttonTimer += Time.deltaTime;
            // buttonTimer starts at startTime and gains deltaTime, so this is true after about 2 s
            // held: pressed at t=10, it passes 12 after 2 s and sets skipStory.
            if (buttonTimer > startTime + 2f)
            {
                CameraController.GetComponent<LevelController>().skipStory = true;
            }
        }

        if (player.GetButtonUp("Action1"))
        {
            if (CameraController.GetComponent<LevelController>().storyActive)
            {
                // A release resets the timer, so the 2 s hold must be continuous.
                buttonTimer = 0f;
            }
        }

        if (player.GetButtonDown("Action2"))
        {
            // Both cooldowns must be free. Starting both blocks the basic attack for 0.6 s and the
            // bash for 5 s.
            if (!attackOnCD && !attack2OnCD && !hitStunned && !CameraController.GetComponent<LevelController>().isPaused)
            {
                attack2UI.GetComponent<SpriteRenderer>().sprite = attack2UI2;
                anim.SetTrigger("Attack2");
                // The projectile is spawned later by ShieldBashSpawn, not here.
                shooting = true;
                StartCoroutine(ShieldBashSpawn());
                attackOnCD = true;
                attack2OnCD = true;
                StartCoroutine(AttackCD());
                StartCoroutine(Attack2CD());
            }
        }

        if (player.GetButtonDown("Action3"))
        {
            // The ult needs a charge of 100 or more, and using it zeroes the charge.
            if (!attackOnCD && !hitStunned && CameraController.GetComponent<LevelController>().p2UltCharge >= 100 && !CameraController.GetComponent<LevelController>().isPaused)
            {
                CameraController.GetComponent<LevelController>().p2UltCharge = 0;
                anim.SetTrigger("Ult");
                anim.SetBool("UltOver", false);
                // Launch upward; UltDown pushes back down 0.35 s later.
                rb2d.AddForce(new Vector2(0, 1900));
                attackOnCD = true;
                StartCoroutine(AttackCD());
                StartCoroutine(UltDown());
                ulting = true;
            }
        }

        // Movements
        if (player.GetButtonDown("Jump"))
        {
            // A jump is queued only on the ground, unpaused, not stunned and not trapped.
            if (grounded && !CameraController.GetComponent<LevelController>().isPaused && !hitStunned && !trapped) //grounded yay
            {
                jump = true;
            }
        }

        // Current axis value
        h = player.GetAxisRaw("Move Horizontal");

        if (player.GetButtonDown("Start"))
        {
            // Toggles pause whatever else the fighter is doing.
            CameraController.GetComponent<LevelController>().PauseUnPause();
        }
        
        // Landing after the ult spawns two effects, one at each spawn point. EndUlt keeps ulting
        // true 0.75 s longer.
        if (justUlted)
        {
            if (grounded)
            {
                anim.SetBool("UltOver", true);
                Instantiate(ultEff1, ultEffSpawn1.position, ultEffSpawn1.rotation);
                Instantiate(ultEff1, ultEffSpawn2.position, ultEffSpawn2.rotation);
                justUlted = false;
                StartCoroutine(EndUlt());
            }
        }
    }

    IEnumerator EndUlt()
    {
        yield return new WaitForSeconds(0.75f);
        ulting = false;
    }

    void FixedUpdate()
    {
        // Stun and traps stop player control only; the gravity shaping below still runs.
        if (!hitStunned && !trapped)
        {
            PlayerMove();
        }

        if (rb2d.velocity.y < 0)
        {
            // Falling: with fallMultiplier 2.5 the vertical velocity gains 1.5 times gravity.y
            // times the step. In FixedUpdate, Time.deltaTime returns the fixed step.
            rb2d.velocity += Vector2.up * Physics2D.gravity.y * (fallMultiplier - 1) * Time.deltaTime;
        }
        else if (rb2d.velocity.y > 0 && !player.GetButton("Jump"))
        {
            // Rising with Jump released ends the jump early, which gives a short hop.
            rb2d.velocity += Vector2.up * Physics2D.gravity.y * (lowJumpMultiplier - 1) * Time.deltaTime;
        }
    }

    void PlayerMove()
    {
        //animate
        anim.SetFloat("Speed", Mathf.Abs(h));

        // When input runs with motion, force stops once speed reaches maxSpeed (h=1, vx=5 gives 5,
        // not below 5). Input against motion gives a negative product, so the force always
        // applies.
        if (h * rb2d.velocity.x < maxSpeed)
        {
            // Set the Fighter's velocity value
            rb2d.AddForce(Vector2.right * h * moveForce);
        }

        // Hard clamp on horizontal speed that keeps vertical velocity.
        if (Mathf.Abs(rb2d.velocity.x) > maxSpeed)
        {
            // If the fighter exceeds its max velocity, cap it by setting its velocity to max velocity
            rb2d.velocity = new Vector2(Mathf.Sign(rb2d.velocity.x) * maxSpeed, rb2d.velocity.y);
        }

        // Facing and shootRight change only when not shooting, so a bash in windup keeps its
        // direction.
        if (h > 0 && !facingRight)
        {
            if (!shooting)
            {
                shootRight = true;
                Flip();
            }

        }
        else if (h < 0 && facingRight)
        {
            if (!shooting)
            {
                shootRight = false;
                Flip();
            }
        }

        // Idle on normal ground stops at once; on ice the fighter keeps sliding.
        if (h == 0 && grounded && !onIce)
        {
            rb2d.velocity = new Vector2(0, rb2d.velocity.y);
        }

        if (jump)
        {
            anim.SetTrigger("Jump");
            // Horizontal velocity is dropped at takeoff.
            rb2d.velocity = Vector2.up * jumpForce;
            jump = false;
        }
    }

    /// <summary>
    /// Mirrors the sprite by negating localScale.x and keeps facingRight in step.
    /// </summary>
    void Flip()
    {
        facingRight = !facingRight;
        Vector3 theScale = transform.localScale;
        theScale.x *= -1;
        transform.localScale = theScale;
    }

    /// <summary>
    /// Runs 0.35 s after the ult launch; justUlted makes Update finish the ult on the next grounded
    /// frame.
    /// </summary>
    IEnumerator UltDown()
    {
        yield return new WaitForSeconds(0.35f);
        rb2d.AddForce(new Vector2(0, -600));
        justUlted = true;
    }

    /// <summary>
    /// Hides ultStun after 0.2 s.
    /// </summary>
    IEnumerator EndStun()
    {
        yield return new WaitForSeconds(0.2f);
        ultStun.SetActive(false);
    }

    /// <summary>
    /// After the windup it releases the facing lock. The bash spawns only if the fighter was not
    /// hit or killed meanwhile, and the cooldowns keep running either way.
    /// </summary>
    IEnumerator ShieldBashSpawn()
    {
        yield return new WaitForSeconds(0.3f);
        shooting = false;
        if (!hitStunned && !deathStarted)
        {
            audioController.GetComponent<AudioController>().ShieldSlam();
            if (shootRight)
            {
                Instantiate(shieldBashPre, sbSpawn.position, sbSpawn.rotation);
            }
            else if (!shootRight)
            {
                Instantiate(shieldBashPre2, sbSpawn.position, sbSpawn.rotation);
            }
        }
    }

    /// <summary>
    /// Shared lockout of 0.6 s for all attacks.
    /// </summary>
    IEnumerator AttackCD()
    {
        yield return new WaitForSeconds(0.6f);
        attackOnCD = false;
    }

    /// <summary>
    /// Five waits of 1 s step the digit from CDNum5 to CDNum1. After 5 s it clears the digit,
    /// restores the ready icon and allows the bash again.
    /// </summary>
    IEnumerator Attack2CD()
    {
        attack2CDNum.GetComponent<SpriteRenderer>().sprite = CDNum5;

        yield return new WaitForSeconds(1.0f); //1
        attack2CDNum.GetComponent<SpriteRenderer>().sprite = CDNum4;
        yield return new WaitForSeconds(1.0f); //2
        attack2CDNum.GetComponent<SpriteRenderer>().sprite = CDNum3;
        yield return new WaitForSeconds(1.0f); // 3
        attack2CDNum.GetComponent<SpriteRenderer>().sprite = CDNum2;
        yield return new WaitForSeconds(1.0f); //4
        attack2CDNum.GetComponent<SpriteRenderer>().sprite = CDNum1;
        yield return new WaitForSeconds(1.0f); //5
        attack2CDNum.GetComponent<SpriteRenderer>().sprite = null;
        attack2UI.GetComponent<SpriteRenderer>().sprite = attack2UI1;
        attack2OnCD = false;
    }

    /// <summary>
    /// Calls BeginShake every 0.01 s until StopShake runs after length seconds.
    /// </summary>
    void CamShake(float amt, float length)
    {

        shakeAmount = amt;
        originalCameraPosition = mainCam.transform.localPosition;
        InvokeRepeating("BeginShake", 0, 0.01f);
        Invoke("StopShake", length);
    }

    void BeginShake()
    {
        if (shakeAmount > 0)
        {
            // Each call adds to the current position, not the saved one, so offsets build up until
            // StopShake restores localPosition.
            Vector3 camPos = mainCam.transform.position;
            // Random.value lies in [0,1], so the offset lies in [-amt, amt]; with amt 0.1 and
            // value 0.75 it is 0.05.
            float shakeAmtX = Random.value * shakeAmount * 2 - shakeAmount;
            float shakeAmtY = Random.value * shakeAmount * 2 - shakeAmount;
            camPos.x += shakeAmtX;
            camPos.y += shakeAmtY;
            mainCam.transform.position = camPos;
        }
    }

    void StopShake()
    {
        // Stops the repeats before restoring, so no shake step lands after the reset.
        CancelInvoke("BeginShake");
        mainCam.transform.localPosition = originalCameraPosition;
    }

    /// <summary>
    /// Every tag is checked on its own, so an object matching one tag runs only that block.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "IceGround")
        {
            onIce = true;
        }

        if (col.gameObject.tag == "BoneJail")
        {
            anim.SetFloat("Speed", 0);
            trapped = true;
        }

        if (col.gameObject.tag == "EnemyAttack1")
        {
            // Ignored during the invulnerability window or the ult. A hit deals 5 damage and
            // stuns. The knockback direction is away from the attack's x position.
            if(!justHit && !ulting)
            {
                justHit = true;
                hitStunned = true;
                anim.SetTrigger("Hit");
                CameraController.GetComponent<LevelController>().player2HP -= 5;
                StartCoroutine(HitStunOver());
                if (transform.position.x >= col.gameObject.transform.position.x)
                {
                    StartCoroutine(KnockBackRight());
                }
                // At equal x both checks hold and both knockback coroutines start.
                if (transform.position.x <= col.gameObject.transform.position.x)
                {
                    StartCoroutine(KnockBackLeft());
                }
            }
        }

        if (col.gameObject.tag == "EnemyAttack2")
        {
            if(!justHit && !ulting)
            {
                justHit = true;
                hitStunned = true;
                anim.SetTrigger("Hit");
                // Same flow as EnemyAttack1 but 10 damage.
                CameraController.GetComponent<LevelController>().player2HP -= 10;
                StartCoroutine(HitStunOver());
                if (transform.position.x >= col.gameObject.transform.position.x)
                {
                    StartCoroutine(KnockBackRight());
                }
                if (transform.position.x <= col.gameObject.transform.position.x)
                {
                    StartCoroutine(KnockBackLeft());
                }
            }
        }

        if (col.gameObject.tag == "GobBombExplode")
        {
            if (!justHit && !ulting)
            {
                justHit = true;
                hitStunned = true;
                anim.SetTrigger("Hit");
                // Same flow again, with 10 damage.
                CameraController.GetComponent<LevelController>().player2HP -= 10;
                StartCoroutine(HitStunOver());
                if (transform.position.x >= col.gameObject.transform.position.x)
                {
                    StartCoroutine(KnockBackRight());
                }
                if (transform.position.x <= col.gameObject.transform.position.x)
                {
                    StartCoroutine(KnockBackLeft());
                }
            }
        }

        if (col.gameObject.tag == "SmallUltPot")
        {
            if(!itemPickup)
            {
                itemPickup = true;
                audioController.GetComponent<AudioController>().PlayPotion();
                // Adds 10 charge; the ult needs 100.
                CameraController.GetComponent<LevelController>().p2UltCharge += 10;
                StartCoroutine(ItemPickupOver());
            }
        }

        if (col.gameObject.tag == "LargeUltPot")
        {
            if (!itemPickup)
            {
                itemPickup = true;
                audioController.GetComponent<AudioController>().PlayPotion();
                // Fills the charge to 100 at once.
                CameraController.GetComponent<LevelController>().p2UltCharge = 100;
                StartCoroutine(ItemPickupOver());
            }
        }

        if (col.gameObject.tag == "LargeHealthPot")
        {
            if(!itemPickup)
            {
                itemPickup = true;
                anim.SetTrigger("PickUp");
                healEffect.SetActive(true);
                audioController.GetComponent<AudioController>().PlayPotion();
                // Sets HP to 80, the same ceiling SmallHealthPot clamps to.
                CameraController.GetComponent<LevelController>().player2HP = 80;
                StartCoroutine(ItemPickupOver());
            }
        }

        if (col.gameObject.tag == "SmallHealthPot")
        {
            if(!itemPickup)
            {
                itemPickup = true;
                anim.SetTrigger("PickUp");
                healEffect.SetActive(true);
                audioController.GetComponent<AudioController>().PlayPotion();
                CameraController.GetComponent<LevelController>().player2HP += 20;
                // Heals 20 clamped to 80: HP 70 becomes 90, then 80.
                if (CameraController.GetComponent<LevelController>().player2HP > 80)
                {
                    CameraController.GetComponent<LevelController>().player2HP = 80;
                }
                StartCoroutine(ItemPickupOver());
            }
        }

        if (col.gameObject.tag == "Spikes")
        {
            // Checks justHit but does not set it or start a stun, so each separate contact deals 5
            // again. Above the spikes the fighter is thrown up; below, it is pushed down and
            // right.
            if (!justHit)
            {
                anim.SetTrigger("Hit");
                audioController.GetComponent<AudioController>().Spikes();
                CameraController.GetComponent<LevelController>().player2HP -= 5;
                if (transform.position.y >= col.gameObject.transform.position.y)
                {
                    rb2d.AddForce(Vector2.up * 1800);
                }
                if (transform.position.y <= col.gameObject.transform.position.y)
                {
                    rb2d.AddForce(Vector2.down * 1400);
                    rb2d.AddForce(Vector2.right * 300);
                }
            }
        }

        // A fall into a hole deals 10 and moves the fighter to respawn without a justHit check.
        if (col.gameObject.tag == "Respawn")
        {
            audioController.GetComponent<AudioController>().FallHole();
            CameraController.GetComponent<LevelController>().player2HP -= 10;
            transform.position = respawn.position;
            anim.SetTrigger("Hit");
        }

        if (col.gameObject.tag == "EneKB")
        {
            if(!justHit && !ulting)
            {
                justHit = true;
                hitStunned = true;
                anim.SetTrigger("Hit");
                CameraController.GetComponent<LevelController>().player2HP -= 10;
                StartCoroutine(HitStunOver());
                if (transform.position.x >= col.gameObject.transform.position.x)
                {
                    // Unlike the other hits, this knockback applies at once with stronger forces,
                    // 750 sideways plus 400 up, and keeps the current velocity.
                    rb2d.AddForce(Vector2.right * 750);
                    rb2d.AddForce(Vector2.up * 400);
                }
                if (transform.position.x <= col.gameObject.transform.position.x)
                {
                    rb2d.AddForce(Vector2.left * 750);
                    rb2d.AddForce(Vector2.up * 400);
                }
            }
        }

        if (col.gameObject.tag == "STOP")
        {
            // STOP and GO toggle hitStunned directly; GO clears it even in the middle of a hit
            // stun.
            hitStunned = true;
            anim.SetFloat("Speed", 0);
        }

        if (col.gameObject.tag == "GO")
        {
            hitStunned = false;
        }
    }

    /// <summary>
    /// Leaving ice or a jail restores normal braking and movement.
    /// </summary>
    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.tag == "IceGround")
        {
            onIce = false;
        }

        if (col.gameObject.tag == "BoneJail")
        {
            trapped = false;
        }

    }

    /// <summary>
    /// Ends the pickup lockout after 0.5 s and hides the heal effect after 1 s. It also runs for
    /// ult pots, which never show the effect.
    /// </summary>
    IEnumerator ItemPickupOver()
    {
        yield return new WaitForSeconds(0.5f);
        itemPickup = false;
        yield return new WaitForSeconds(0.5f);
        healEffect.SetActive(false);
    }

    /// <summary>
    /// Moves the fighter and its ground check to layer 28 and flashes alpha between 0.5 and 1 every
    /// 0.1 s. hitStunned is cleared at 0.7 s and justHit at 1.5 s, then both layers return to 8.
    /// </summary>
    IEnumerator HitStunOver()
    {
        audioController.GetComponent<AudioController>().PlayerHit2();
        gameObject.layer = 28;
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
        // Death keeps the stun, so a dying fighter stays locked.
        if (!deathStarted)
        {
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

        if (!deathStarted)
        {
            justHit = false;
        }
        // This layer reset happens even after death has started.
        gameObject.layer = 8;
        groundCheckGO.layer = 8;


    }

    /// <summary>
    /// Waits 0.1 s, then zeroes velocity so the push is the same whatever the speed. It is skipped
    /// while trapped.
    /// </summary>
    IEnumerator KnockBackRight()
    {
        yield return new WaitForSeconds(0.1f);
        if (!trapped)
        {
            rb2d.velocity = Vector2.zero;
            rb2d.AddForce(Vector2.right * 450);
            rb2d.AddForce(Vector2.up * 200);
        }
    }

    IEnumerator KnockBackLeft()
    {
        yield return new WaitForSeconds(0.1f);
        if (!trapped)
        {
            rb2d.velocity = Vector2.zero;
            rb2d.AddForce(Vector2.left * 450);
            rb2d.AddForce(Vector2.up * 200);
        }
    }

    /// <summary>
    /// Started by name so OnBecameVisible can stop it by name, which Unity needs for the string
    /// form of StopCoroutine.
    /// </summary>
    void OnBecameInvisible()
    {
        onScreen = false;
        if (!deathStarted)
        {
            StartCoroutine("CheckOnScreen");
        }
    }

    void OnBecameVisible()
    {
        onScreen = true;
        StopCoroutine("CheckOnScreen");
    }

    /// <summary>
    /// Off screen for 0.75 s sets HP to 0, which starts death in the next Update.
    /// </summary>
    IEnumerator CheckOnScreen()
    {
        yield return new WaitForSeconds(0.75f);
        if (!onScreen)
        {
            CameraController.GetComponent<LevelController>().player2HP = 0;
        }
    }

    /// <summary>
    /// Waits 2 s after the death sound. It then sets player2Dead and destroys the object, which
    /// also ends this object's coroutines.
    /// </summary>
    IEnumerator Death()
    {
        audioController.GetComponent<AudioController>().PlayerDeath();

        yield return new WaitForSeconds(2.0f);
        CameraController.GetComponent<LevelController>().player2Dead = true;
        Destroy(gameObject);
    }
}
