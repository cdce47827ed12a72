/*
 * Drives one player's knight in a 2D level. Update reads Rewired input and starts attacks, the ult
 * and jumps; FixedUpdate applies movement and jump gravity; the trigger handlers apply damage,
 * pickups, hazards and respawn. Health, ult charge, pause and story flags live on the
 * LevelController component of CameraController, and this script reads and writes them directly.
 * Coroutines clear flags such as attackOnCD, justHit and hitStunned after fixed delays, and the
 * input checks in Update depend on those flags. When HP reaches zero the object plays its death
 * audio, marks the player dead after two seconds and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Warrior : MonoBehaviour 
{
    /// <summary>
    /// Only Flip toggles this, and it tracks the sign of localScale.x, so the sprite must face
    /// right when the scene starts.
    /// </summary>
    [HideInInspector] public bool facingRight = true;
    public float moveForce = 365f;
    public float maxSpeed = 5f;
    public float jumpForce = 1f;
    /// <summary>
    /// FixedUpdate adds gravity times (multiplier - 1) on top of normal gravity, so 2.5 means 1.5
    /// times extra gravity and 1 adds none.
    /// </summary>
    public float fallMultiplier = 2.5f;
    public float lowJumpMultiplier = 2.5f;

    public GameObject CameraController;
    public GameObject audioController;
    /// <summary>
    /// Saved by CamShake and restored by StopShake; while shakeAmount is 0, BeginShake leaves the
    /// camera alone.
    /// </summary>
    private Vector3 originalCameraPosition;
    private float shakeAmount = 0;
    public Camera mainCam;
    public GameObject cam;

    Rigidbody2D rb2d;
    /// <summary>
    /// The unsmoothed horizontal axis is read in Update and used by PlayerMove in FixedUpdate, so
    /// movement always uses the latest frame's value.
    /// </summary>
    private float h;

    /// <summary>
    /// Attack2CD shows these from CDNum5 down to CDNum1, one per second, as the Action2 countdown.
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

    public Transform ultEffSpawn1;
    public Transform ultEffSpawn2;
    public Transform ultEff1;


    /// <summary>
    /// True from the Action2 press until ShieldBashSpawn fires. While it is set PlayerMove will not
    /// turn, so the bash comes out on the side chosen at the press.
    /// </summary>
    private bool shooting;
    private bool attackOnCD;
    private bool attack2OnCD;
    /// <summary>
    /// UltDown sets this once the downward push is applied, and Update clears it on the next
    /// grounded frame to play the landing.
    /// </summary>
    private bool justUlted;
    private bool itemPickup;
    /// <summary>
    /// While on ice, PlayerMove keeps horizontal velocity when there is no input, so the player
    /// slides.
    /// </summary>
    private bool onIce;
    /// <summary>
    /// Set while inside a BoneJail trigger; it blocks PlayerMove, jumping and the delayed
    /// knockback.
    /// </summary>
    private bool trapped;

    public Transform respawn;

    public GameObject ultStun;

    public Transform sbSpawn;
    public Transform shieldBashPre;
    public Transform shieldBashPre2;
    /// <summary>
    /// Picks which shield bash prefab ShieldBashSpawn creates. It changes only together with Flip,
    /// so it stays in step with facingRight.
    /// </summary>
    private bool shootRight;

    public Transform groundCheck;
    public GameObject groundCheckGO;
    public LayerMask groundLayer;

	/// <summary>
	/// hitStunned blocks movement and attacks; justHit blocks repeated damage from enemy tags.
	/// HitStunOver clears both unless death has started.
	/// </summary>
	private bool hitStunned;
	private bool justHit;
    /// <summary>
    /// While ulting, the EnemyAttack1, EnemyAttack2, GobBombExplode and EneKB hits are ignored.
    /// </summary>
    private bool ulting;

    private bool grounded;
    public int playerId;
    /// <summary>
    /// Resolved in Awake from playerId, so playerId must be set before Awake runs.
    /// </summary>
    private Rewired.Player player;
    Animator anim;
    /// <summary>
    /// A latch set in Update and cleared by PlayerMove, so a press that falls between physics steps
    /// still produces one jump.
    /// </summary>
    [HideInInspector] public bool jump;

    /// <summary>
    /// startTime and buttonTimer measure how long Action1 is held during a story, for skipping it.
    /// </summary>
    private float buttonTimer;
    private float startTime;

    public GameObject healEffect;

    void Awake()
    {
        player = Rewired.ReInput.players.GetPlayer(playerId);
        anim = GetComponent<Animator>();
        rb2d = GetComponent<Rigidbody2D>();
        // Starts the Action2 icon in its ready state; Attack2CD puts it back when the cooldown
        // ends.
        attack2UI.GetComponent<SpriteRenderer>().sprite = attack2UI1;

        if (mainCam == null)
        {
            mainCam = Camera.main;
        }
    }

    void Start()
    {
        
        shootRight = true;
    }

    void Update()
    {
        // Death is polled every frame. deathStarted makes the trigger and coroutine run once, and
        // setting hitStunned and justHit stops any further movement, attacks or damage.
        if (CameraController.GetComponent<LevelController>().player1HP <= 0 && !deathStarted)
        {
            deathStarted = true;
            anim.SetTrigger("Dead");
            hitStunned = true;
            justHit = true;
            StartCoroutine(Death());
        }

        // The ground box runs from (x-0.31, y+0.065) to (x+0.31, y-0.1) around the pivot, a strip
        // 0.62 wide and 0.165 tall. Any groundLayer collider overlapping it counts as ground.
        grounded = Physics2D.OverlapArea(new Vector2(transform.position.x - 0.31f, transform.position.y + 0.065f), new Vector2(transform.position.x + 0.31f, transform.position.y - 0.1f), groundLayer);

        if (grounded)
        {
            anim.SetBool("Grounded", true);
        }
        else
        {
            anim.SetBool("Grounded", false);
        }

        if (player.GetButtonDown("Action1"))
        {
            if (CameraController.GetComponent<LevelController>().storyActive == true)
            {
                // Setting both values to the same time means the hold check below measures time
                // held since this press.
                startTime = Time.time;
                buttonTimer = startTime;
            }

            // The attack is not gated by storyActive, so a press during a story can also attack.
            if (!attackOnCD && !hitStunned && !CameraController.GetComponent<LevelController>().isPaused)
            {
                audioController.GetComponent<AudioController>().PlayKnightA1();
                anim.SetTrigger("Attack");
                attackOnCD = true;
                StartCoroutine(AttackCD());
            }
        }

        if (player.GetButton("Action1") && CameraController.GetComponent<LevelController>().storyActive == true)
        {
            // buttonTimer starts at startTime and grows by frame time. Pressed at 10.0 and held,
            // it passes 12.0 after about two seconds, which sets skipStory.
            buttonTimer += Time.deltaTime;

            if (buttonTimer > startTime + 2)
            {
                CameraController.GetComponent<LevelController>().skipStory = true;
            }
        }

        if (player.GetButtonUp("Action1") && CameraController.GetComponent<LevelController>().storyActive == true)
        {
            buttonTimer = 0;
        }


        if (player.GetButtonDown("Action2"))
        {
            // Needs both the shared 0.6 s cooldown and the 5 s Action2 cooldown to be free. The
            // bash itself spawns 0.3 s later in ShieldBashSpawn.
            if (!attackOnCD && !attack2OnCD && !hitStunned && !CameraController.GetComponent<LevelController>().isPaused)
            {
                attack2UI.GetComponent<SpriteRenderer>().sprite = attack2UI2;
                anim.SetTrigger("Attack2");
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
            // The ult needs a full charge of 100 and uses all of it. It launches upward here;
            // UltDown pushes down 0.35 s later, and ulting stays on until 0.75 s after landing.
            if (!attackOnCD && !hitStunned && CameraController.GetComponent<LevelController>().p1UltCharge >= 100 && !CameraController.GetComponent<LevelController>().isPaused)
            {
                CameraController.GetComponent<LevelController>().p1UltCharge = 0;
                anim.SetTrigger("Ult");
                anim.SetBool("UltOver", false);
                audioController.GetComponent<AudioController>().PlayKnightA1();
                rb2d.AddForce(new Vector2(0, 1900));
                attackOnCD = true;
                StartCoroutine(AttackCD());
                StartCoroutine(UltDown());
                ulting = true;
            }
        }

        // A jump is latched only if the player is grounded at the moment of the press.
        if (player.GetButtonDown("Jump") && grounded && !CameraController.GetComponent<LevelController>().isPaused && !hitStunned && !trapped)
        {
            jump = true;
        }

        h = player.GetAxisRaw("Move Horizontal");

        if (player.GetButtonDown("Start"))
        {
            CameraController.GetComponent<LevelController>().PauseUnPause();
        }

        // justUlted turns true only after UltDown's delay. Without that delay this check would
        // fire at takeoff, while the player is still grounded.
        if (justUlted && grounded == true)
        {
            anim.SetBool("UltOver", true);
            Instantiate(ultEff1, ultEffSpawn1.position, ultEffSpawn1.rotation);
            Instantiate(ultEff1, ultEffSpawn2.position, ultEffSpawn2.rotation);
            audioController.GetComponent<AudioController>().WarUltLand();
            justUlted = false;
            StartCoroutine(EndUlt());
        }
    }

    /// <summary>
    /// Keeps the ult immunity for 0.75 s after the landing effects.
    /// </summary>
    IEnumerator EndUlt()
    {
        yield return new WaitForSeconds(0.75f);
        ulting = false;
    }

    void FixedUpdate()
    {
        // Only movement stops while stunned or trapped; the gravity adjustments below still run.
        if (!hitStunned && !trapped)
        {

            PlayerMove();
        }


        // A faster fall when descending, and a shorter rise when ascending without holding Jump.
        // Releasing early shortens the jump. Time.deltaTime here returns the fixed step.
        if (rb2d.velocity.y < 0)
        {
            rb2d.velocity += Vector2.up * Physics2D.gravity.y * (fallMultiplier - 1) * Time.deltaTime;
        }
        else if (rb2d.velocity.y > 0 && !player.GetButton("Jump"))
        {
            rb2d.velocity += Vector2.up * Physics2D.gravity.y * (lowJumpMultiplier - 1) * Time.deltaTime;
        }
    }

    void PlayerMove()
    {
		anim.SetFloat("Speed", Mathf.Abs(h));

        // Force is added only while velocity in the input direction is below maxSpeed. With h=1
        // and vx=5, 5 is not below 5, so no force is added; with h=-1 and vx=5 the result is -5,
        // so force is applied to reverse.
        if (h * rb2d.velocity.x < maxSpeed)
        {
            rb2d.AddForce(Vector2.right * h * moveForce);
        }

        // Hard clamp, because force and knockback can push speed past maxSpeed.
        if (Mathf.Abs(rb2d.velocity.x) > maxSpeed)
        {
            rb2d.velocity = new Vector2(Mathf.Sign(rb2d.velocity.x) * maxSpeed, rb2d.velocity.y);
        }

        // Both turns wait while a shield bash is winding up; shootRight and the flip change
        // together.
        if(h > 0 && !facingRight)
        {
            if (!shooting)
            {
                shootRight = true;
                Flip();
            }
        }
        else if(h < 0 && facingRight && !shooting)
        {
            shootRight = false;
            Flip();
        }

        // With no input on normal ground the player stops at once; on ice the player keeps
        // momentum.
        if (h == 0 && grounded && !onIce)
        {
            rb2d.velocity = new Vector2(0, rb2d.velocity.y);
        }

        if (jump)
        {
            anim.SetTrigger("Jump");
            // The velocity is replaced with (0, jumpForce), which also clears horizontal speed for
            // this step; the next step's AddForce brings it back.
            rb2d.velocity = Vector2.up * jumpForce;
            jump = false;
        }
    }

    /// <summary>
    /// Negating localScale.x mirrors the sprite and also mirrors the object's child transforms.
    /// </summary>
    void Flip()
    {
        facingRight = !facingRight;
        Vector3 theScale = transform.localScale;
        theScale.x *= -1;
        transform.localScale = theScale;
    }

    IEnumerator UltDown()
    {
        yield return new WaitForSeconds(0.35f);
        rb2d.AddForce(new Vector2(0, -600));
        justUlted = true;
    }

    IEnumerator EndStun()
    {
        yield return new WaitForSeconds(0.2f);
        ultStun.SetActive(false);
    }

    /// <summary>
    /// shooting is cleared even if the bash is cancelled. A hit or death during the 0.3 s windup
    /// spawns nothing, and both prefabs appear at sbSpawn.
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
            else
            {
                Instantiate(shieldBashPre2, sbSpawn.position, sbSpawn.rotation);
            }
        }
    }

    /// <summary>
    /// The shared cooldown for Action1, Action2 and the ult.
    /// </summary>
    IEnumerator AttackCD()
    {
        yield return new WaitForSeconds(0.6f);
        attackOnCD = false;

    }

    /// <summary>
    /// Counts down 5 to 1 at one-second steps, 5 s in all, then hides the number, restores the
    /// ready icon and allows Action2 again.
    /// </summary>
    IEnumerator Attack2CD()
    {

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

    /// <summary>
    /// BeginShake runs every 0.01 s until StopShake is called after length seconds.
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
        if (shakeAmount > 0f)
        {
            Vector3 cameraPos = mainCam.transform.position;

            // Random.value is in [0,1], so the offset falls in [-amt, amt]; with amt 0.1 and value
            // 0.75 it is 0.05. Each call adds to the current position, and StopShake restores the
            // saved local position.
            float offsetX = Random.value * shakeAmount * 2 - shakeAmount;
            float offsetY = Random.value * shakeAmount * 2 - shakeAmount;
            cameraPos.x += offsetX;
            cameraPos.y += offsetY;
            mainCam.transform.position = cameraPos;
        }
    }

    void StopShake()
    {
        CancelInvoke("BeginShake");
        mainCam.transform.localPosition = originalCameraPosition;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // Each tag is tested in turn, without else, so each matching branch runs.
        if(col.gameObject.tag == "IceGround")
        {
            onIce = true;
        }
        if (col.gameObject.tag == "BoneJail")
        {
            anim.SetFloat("Speed", 0);
            trapped = true;
           
        }
        if (col.gameObject.tag == "EnemyAttack1" && !justHit && !ulting)
        {
            justHit = true;
            hitStunned = true;
            anim.SetTrigger("Hit");
            CameraController.GetComponent<LevelController>().player1HP -= 5;
            StartCoroutine(HitStunOver());
            // When the x positions are equal, both conditions hold and both knockback coroutines
            // start.
            if (transform.position.x >= col.gameObject.transform.position.x)
            {
                StartCoroutine(KnockBackRight());
            }
            if (transform.position.x <= col.gameObject.transform.position.x)
            {
                StartCoroutine(KnockBackLeft());
            }
        }

        // Same flow as EnemyAttack1, but for 10 damage.
        if (col.gameObject.tag == "EnemyAttack2" && !justHit && !ulting)
        {
            justHit = true;
            hitStunned = true;
            anim.SetTrigger("Hit");
            CameraController.GetComponent<LevelController>().player1HP -= 10;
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

        if (col.gameObject.tag == "GobBombExplode" && !justHit && !ulting)
        {
            justHit = true;
            hitStunned = true;
            anim.SetTrigger("Hit");
            CameraController.GetComponent<LevelController>().player1HP -= 10;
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

        // itemPickup locks out further pickups for 0.5 s. Ult charge is not capped here, so
        // repeated small pots can push it past 100.
        if (col.gameObject.tag == "SmallUltPot" && !itemPickup)
        {
            itemPickup = true;
            audioController.GetComponent<AudioController>().PlayPotion();
            CameraController.GetComponent<LevelController>().p1UltCharge += 10;
            StartCoroutine(ItemPickupOver());
        }

        if (col.gameObject.tag == "LargeUltPot" && !itemPickup)
        {
            itemPickup = true;
            audioController.GetComponent<AudioController>().PlayPotion();
            CameraController.GetComponent<LevelController>().p1UltCharge = 100;
            StartCoroutine(ItemPickupOver());
        }

        if (col.gameObject.tag == "LargeHealthPot" && !itemPickup)
        {
            itemPickup = true;
            anim.SetTrigger("PickUp");
            healEffect.SetActive(true);
            audioController.GetComponent<AudioController>().PlayPotion();
            // Setting HP straight to 80 makes 80 the full health value that the small pot also
            // caps at.
            CameraController.GetComponent<LevelController>().player1HP = 80;
            StartCoroutine(ItemPickupOver());
        }

        if (col.gameObject.tag == "SmallHealthPot" && !itemPickup)
        {
            itemPickup = true;
            anim.SetTrigger("PickUp");
            healEffect.SetActive(true);
            audioController.GetComponent<AudioController>().PlayPotion();
            CameraController.GetComponent<LevelController>().player1HP += 20;
            // For example, 70 + 20 = 90, which is clamped to 80.
            if (CameraController.GetComponent<LevelController>().player1HP > 80)
            {
                CameraController.GetComponent<LevelController>().player1HP = 80;
            }
            StartCoroutine(ItemPickupOver());
        }

        // Spikes never set justHit or hitStunned and ignore ulting, so each new contact deals
        // damage. With equal y positions both force branches apply.
        if (col.gameObject.tag == "Spikes" && !justHit)
        {
            anim.SetTrigger("Hit");
            audioController.GetComponent<AudioController>().Spikes();
            CameraController.GetComponent<LevelController>().player1HP -= 5;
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

        // Not gated by justHit, so falling in always costs 10 HP and teleports to the respawn
        // point.
        if (col.gameObject.tag == "Respawn")
        {
            audioController.GetComponent<AudioController>().FallHole();
            CameraController.GetComponent<LevelController>().player1HP -= 10;
            transform.position = respawn.position;
            anim.SetTrigger("Hit");
        }

        // Forces are applied at once here, unlike the delayed, velocity-clearing knockback
        // coroutines.
        if (col.gameObject.tag == "EneKB" && !justHit && !ulting)
        {
            justHit = true;
            hitStunned = true;
            anim.SetTrigger("Hit");
            CameraController.GetComponent<LevelController>().player1HP -= 10;
            StartCoroutine(HitStunOver());
            if (transform.position.x >= col.gameObject.transform.position.x)
            {
                rb2d.AddForce(Vector2.right * 750);
                rb2d.AddForce(Vector2.up * 400);
            }
            if (transform.position.x <= col.gameObject.transform.position.x)
            {
                rb2d.AddForce(Vector2.left * 750);
                rb2d.AddForce(Vector2.up * 400);
            }
        }

        // STOP and GO set hitStunned directly, outside the HitStunOver timing.
        if(col.gameObject.tag == "STOP")
        {
            hitStunned = true;
			anim.SetFloat("Speed", 0);
        }

        if (col.gameObject.tag == "GO")
        {
            hitStunned = false;
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if(col.gameObject.tag == "IceGround")
        {
            onIce = false;
        }
        if (col.gameObject.tag == "BoneJail")
        {
            trapped = false;
           
        }
    }

    /// <summary>
    /// Pickups unlock after 0.5 s, and the heal effect hides after 1 s in total.
    /// </summary>
    IEnumerator ItemPickupOver()
    {
        yield return new WaitForSeconds(0.5f);
        itemPickup = false;
        yield return new WaitForSeconds(0.5f);
        healEffect.SetActive(false);
    }

    IEnumerator HitStunOver()
    {
        audioController.GetComponent<AudioController>().PlayerHit2();

        // This object and groundCheckGO both switch to layer 28 for the whole blink and return to
        // layer 8 at the end, even after death has started.
        gameObject.layer = 28;
        groundCheckGO.layer = 28;

        yield return new WaitForSeconds(0.2f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 0.5f);
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 1f);
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 0.5f);
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 1f);
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 0.5f);
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 1f);
        // hitStunned clears after 0.7 s (0.2 + 5 × 0.1), but stays set if death began so the
        // corpse cannot act.
        if (!deathStarted)
        {
            hitStunned = false;
        }
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 0.5f);
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 1f);
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 0.5f);
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 1f);
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 0.5f);
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 1f);
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 0.5f);
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 1f);
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 0.5f);
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 1f);

        // justHit clears after 1.7 s in total, so damage immunity lasts a second longer than the
        // stun.
        if (!deathStarted)
        {
            justHit = false;
        }
        gameObject.layer = 8;
        groundCheckGO.layer = 8;
    }

    IEnumerator KnockBackRight()
    {
        // Runs 0.1 s after the hit. Zeroing velocity first makes the push the same whatever the
        // prior motion, and it is skipped if the player is trapped.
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

    // checking to see if player is on screen for fall respawn
    bool onScreen;
    /// <summary>
    /// Starting the coroutine by name lets OnBecameVisible cancel it by name with StopCoroutine.
    /// </summary>
    void OnBecameInvisible()
    {
        onScreen = false;
        StartCoroutine("CheckOnScreen");
    }

    void OnBecameVisible()
    {
        onScreen = true;
        StopCoroutine("CheckOnScreen");
    }

    IEnumerator CheckOnScreen()
    {
        // If the renderer is still unseen by every camera after 0.75 s, HP is set to 0, and Update
        // then starts the death sequence.
        yield return new WaitForSeconds(0.75f);
        if (!onScreen)
        {
            CameraController.GetComponent<LevelController>().player1HP = 0;
        }
    }

    /// <summary>
    /// Set once by Update. Coroutines check it so that death keeps the stun and damage flags on.
    /// </summary>
    bool deathStarted;
    IEnumerator Death()
    {
        audioController.GetComponent<AudioController>().PlayerDeath();
        // After two seconds, player1Dead is set on the LevelController before this object is
        // destroyed.
        yield return new WaitForSeconds(2f);
        CameraController.GetComponent<LevelController>().player1Dead = true;
        Destroy(gameObject);
    }
}
