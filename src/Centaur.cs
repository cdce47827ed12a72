/*
 * Drives one player-controlled archer character. Update reads Rewired input, starts attacks and
 * requests jumps, while FixedUpdate applies extra gravity and calls PlayerMove, which consumes the
 * horizontal axis and the jump flag that Update stored. Attacks, hit reactions and pickups run as
 * timed coroutines that set and clear shared flags: attackOnCD, isAttacking, hitStunned, justHit
 * and itemPickup. Those flags gate later input and movement. Health, ult charge, pause and story
 * state live on the LevelController attached to CameraController; this class reads and writes them
 * directly. When HP reaches zero, a one-time death sequence flags the level and destroys the
 * object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Rewired;

/// <summary>
/// Awake fetches the Animator and Rigidbody2D from this same GameObject, so both components must be
/// present on it.
/// </summary>
public class Centaur : MonoBehaviour
{
	/// <summary>
	/// Must carry an AudioController component; every sound call fetches it with GetComponent.
	/// </summary>
	public GameObject audioController;

    /// <summary>
    /// Must carry a LevelController, which holds player1HP, p1UltCharge, isPaused, storyActive,
    /// skipStory and player1Dead for this character.
    /// </summary>
    public GameObject CameraController;
    private Rigidbody2D rb2d;

    /// <summary>
    /// While falling, FixedUpdate adds gravity times (fallMultiplier - 1), so the default 2.5 gives
    /// 2.5x gravity in total.
    /// </summary>
    public float fallMultiplier = 2.5f;
    /// <summary>
    /// Applied the same way while rising with Jump released, which cuts the jump short.
    /// </summary>
    public float lowJumpMultiplier = 2.5f;

	/// <summary>
	/// Added every physics step, scaled by the axis value h.
	/// </summary>
	public float moveForce = 365f;
	/// <summary>
	/// Caps horizontal speed in both directions.
	/// </summary>
	public float maxSpeed = 5f;
	/// <summary>
	/// Assigned directly as the upward velocity, not added as a force.
	/// </summary>
	public float jumpForce = 1f;
	/// <summary>
	/// Kept in step with the sign of localScale.x by Flip.
	/// </summary>
	[HideInInspector]
	public bool facingRight = true;

	/// <summary>
	/// Written in Update, read in FixedUpdate through PlayerMove.
	/// </summary>
	private float h;

    /// <summary>
    /// Shared lock for all three attacks, cleared 0.75 s later by AttackCD.
    /// </summary>
    private bool attackOnCD;
    /// <summary>
    /// Held only by the Action2 attack, for the five-second countdown in Attack2CD.
    /// </summary>
    private bool attack2OnCD;
    private bool justUlted;
    /// <summary>
    /// Blocks attacks, jumps and PlayerMove; set by hits, by death and by the STOP trigger.
    /// </summary>
    private bool hitStunned;
    /// <summary>
    /// Pickup debounce, so one potion trigger applies once per 0.5 s.
    /// </summary>
    private bool itemPickup;

    //Shooting booleans
    private bool shootRight;

    /// <summary>
    /// Shown in order from CDNum5 down to CDNum1, one per second, by Attack2CD.
    /// </summary>
    public Sprite CDNum1;
    public Sprite CDNum2;
    public Sprite CDNum3;
    public Sprite CDNum4;
    public Sprite CDNum5;

    /// <summary>
    /// Its SpriteRenderer shows the countdown digits, while attack2UI swaps between attack2UI1
    /// (ready) and attack2UI2 (cooling down).
    /// </summary>
    public GameObject attack2CDNum;
    public Sprite attack2UI1;
    public Sprite attack2UI2;
    public GameObject attack2UI;

    /// <summary>
    /// The first prefab of each pair (arrowPre, chargedArrow1, ultArrow1) is spawned when
    /// shootRight is true, and the second otherwise.
    /// </summary>
    public Transform arrowPre;
    public Transform arrowPre2;

    public Transform chargedArrow1;
    public Transform chargedArrow2;
    public Transform ultArrow1;
    public Transform ultArrow2;
    public Transform arrowSpawn;
    public Transform ultArrowSpawn;
    /// <summary>
    /// The position the player is moved to on touching a Respawn trigger.
    /// </summary>
    public Transform respawn;
    public Transform groundCheck;
    /// <summary>
    /// Its layer is switched together with the player's own layer during HitStunOver.
    /// </summary>
    public GameObject groundCheckGO;

    /// <summary>
    /// Blocks most damage triggers until HitStunOver finishes; it stays true once death has
    /// started.
    /// </summary>
    private bool justHit;

    /// <summary>
    /// While true, PlayerMove keeps horizontal velocity when there is no input.
    /// </summary>
    private bool onIce;
    /// <summary>
    /// Set while inside a BoneJail trigger; it blocks movement, jumping and delayed knockback.
    /// </summary>
    private bool trapped;
    /// <summary>
    /// Makes the death sequence in Update start only once.
    /// </summary>
    private bool deathStarted;

    /// <summary>
    /// Recomputed every Update from an overlap box under the pivot.
    /// </summary>
    private bool grounded;
    public LayerMask groundLayer;
	/// <summary>
	/// Selects the Rewired player in Awake, so it must be set before Awake runs.
	/// </summary>
	public int playerId;
	private Player player;
	private Animator anim;
	/// <summary>
	/// Stops PlayerMove while true; set by Attack2 and by the ult input.
	/// </summary>
	private bool isAttacking;
    /// <summary>
    /// Blocks flipping during the basic attack's 0.2 s windup, so the arrow prefab matches the
    /// facing chosen before the shot.
    /// </summary>
    private bool shooting;
    /// <summary>
    /// Set in Update and consumed and cleared by the next PlayerMove run, which carries a
    /// frame-rate press over to the physics step.
    /// </summary>
    [HideInInspector]
    public bool jump;

    //timer stuff
    private float buttonTimer;
    /// <summary>
    /// Together with buttonTimer, this measures how long Action1 is held during a story sequence.
    /// </summary>
    private float startTime;

    /// <summary>
    /// Turned on by health pickups and turned off by ItemPickupOver 1 s later.
    /// </summary>
    public GameObject healEffect;

    //death
    private bool onScreen;

    /// <summary>
    /// The Rewired player and the cached components are gathered here, and the Action2 icon starts
    /// on its ready sprite.
    /// </summary>
    void Awake()
	{
		player = ReInput.players.GetPlayer (playerId);
        attack2UI.GetComponent<SpriteRenderer>().sprite = attack2UI1;
        anim = GetComponent<Animator>();
		rb2d = GetComponent<Rigidbody2D>();
	}

    /// <summary>
    /// Matches the default facingRight of true.
    /// </summary>
    void Start()
    {
        shootRight = true;
    }

    void Update()
	{

        // Setting hitStunned and justHit locks out input and most damage for the rest of the
        // two-second Death coroutine.
        if (CameraController.GetComponent<LevelController>().player1HP <= 0 && !deathStarted)
        {
            deathStarted = true;
            anim.SetTrigger("Dead");
            hitStunned = true;
            justHit = true;
            StartCoroutine(Death());
        }

        //Grounded Check-----------------------------------------------------------------------------------------------------------
        grounded = Physics2D.OverlapArea(new Vector2(transform.position.x - 0.35f, transform.position.y + 0.065f), new Vector2(transform.position.x + 0.35f, transform.position.y - 0.1f), groundLayer);
        // The box above spans x ±0.35 and y from +0.065 to -0.1 around the pivot, so the pivot is
        // expected at the feet; its result is mirrored into the Animator.
        if (grounded)
        {
            anim.SetBool("Grounded", true);
        }
        else {
            anim.SetBool("Grounded", false);
        }

        //Attacks----------------------------------------------------------------------------------------------------------------------
        if (player.GetButtonDown("Action1"))
        {
            // During a story sequence a press also starts the hold timer, and the attack check
            // below still runs as normal.
            if (CameraController.GetComponent<LevelController>().storyActive)
            {
                startTime = Time.time;
                buttonTimer = startTime;
            }

            if (!attackOnCD && !hitStunned && !CameraController.GetComponent<LevelController>().isPaused)
            {
                anim.SetTrigger("Attack");
                shooting = true;
                StartCoroutine(ArrowSpawn());
                attackOnCD = true;
                StartCoroutine(AttackCD());
            }
        }
        // buttonTimer starts equal to startTime and grows by deltaTime, so passing startTime + 2
        // means a hold of more than two seconds; for example, startTime 10 skips once buttonTimer
        // exceeds 12.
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
            buttonTimer = 0;
        }

        // The charged shot needs both locks free and sets both, so basic attacks wait 0.75 s while
        // Action2 waits five seconds.
        if (player.GetButtonDown("Action2") && !attackOnCD && !attack2OnCD && !hitStunned && !CameraController.GetComponent<LevelController>().isPaused)
        {
            attack2UI.GetComponent<SpriteRenderer>().sprite = attack2UI2;
            anim.SetTrigger("Attack2");
            StartCoroutine(Attack2());
            attackOnCD = true;
            attack2OnCD = true;
            StartCoroutine(AttackCD());
            StartCoroutine(Attack2CD());
        }

        //Ult-------------------------------------------------------------------------------------------------------------------------------
        if (player.GetButtonDown("Action3") && !attackOnCD && !hitStunned && CameraController.GetComponent<LevelController>().p1UltCharge >= 100 && !CameraController.GetComponent<LevelController>().isPaused)
        {
            // The ult needs charge of at least 100 and uses all of it; isAttacking freezes
            // movement until Ult clears it 0.28 s later.
            anim.SetTrigger("Ult");
            StartCoroutine(Ult());
            isAttacking = true;
            CameraController.GetComponent<LevelController>().p1UltCharge = 0;
            attackOnCD = true;
            StartCoroutine(AttackCD());
        }

        //Jump---------------------------------------------------------------------------------------------------------------------------------
        if (player.GetButtonDown("Jump") && grounded && !CameraController.GetComponent<LevelController>().isPaused && !hitStunned && !trapped)
        {
            // A jump is only requested here; PlayerMove applies it during physics.
            jump = true;
        }

        // Pausing is toggled whatever the character's state.
        if(player.GetButtonDown("Start")) {
            CameraController.GetComponent<LevelController>().PauseUnPause();
        }

        // Read every frame, including while paused or stunned.
        h = player.GetAxis("Move Horizontal");

	}

	/// <summary>
	/// Gravity tuning runs even while stunned or attacking; only PlayerMove is gated.
	/// </summary>
	void FixedUpdate() 
	{
        //Player Gravity
        if (rb2d.velocity.y < 0)
        {
            // Physics2D.gravity.y is negative, so this speeds up falling; with gravity -9.81 and
            // multiplier 2.5, it adds -14.7 units per second each second on top of normal gravity.
            // Time.deltaTime inside FixedUpdate returns the fixed step.
            rb2d.velocity += Vector2.up * Physics2D.gravity.y * (fallMultiplier - 1) * Time.deltaTime;
        }
        else if (rb2d.velocity.y > 0 && !player.GetButton("Jump"))
        {
            // Rising while Jump is not held adds extra downward pull, giving a short hop.
            rb2d.velocity += Vector2.up * Physics2D.gravity.y * (lowJumpMultiplier - 1) * Time.deltaTime;
        }
        if (!hitStunned && !isAttacking && !trapped) {
            PlayerMove();
        }
	}

    private void PlayerMove()
    {

        anim.SetFloat("Speed", Mathf.Abs(h));

        // h * velocity.x is the speed along the input direction; with h=1 and vx=5 no force is
        // added, but with h=-1 and vx=5 the product is -5, so the force is applied to turn the
        // character around.
        if (h * rb2d.velocity.x < maxSpeed)
        {
            rb2d.AddForce(Vector2.right * h * moveForce);
        }
        // This hard clamp catches overshoot from the force above or from knockback pushes.
        if (Mathf.Abs(rb2d.velocity.x) > maxSpeed)
        {
            rb2d.velocity = new Vector2(Mathf.Sign(rb2d.velocity.x) * maxSpeed, rb2d.velocity.y);

        }

        //flip the player when they change mid air
        if (h > 0 && !facingRight)
        {
            // Turning is blocked mid-shot, so shootRight and the scale flip stay consistent with
            // the arrow that is about to spawn.
            if (!shooting)
            {
                shootRight = true;
                Flip();
            }
        }
        else if (h < 0 && facingRight && !shooting)
        {
            // The left turn uses the same rule, with the shooting check folded into the condition.
            shootRight = false;
            Flip();
        }
        // With no input on normal ground, horizontal motion stops at once; on ice it keeps
        // sliding.
        if (h == 0 && grounded && !onIce)
        {
            rb2d.velocity = new Vector2(0, rb2d.velocity.y);
        }


        if (jump)
        {
            anim.SetTrigger("Jump");
            // Assigning velocity replaces any horizontal speed for this step with a straight-up
            // launch.
            rb2d.velocity = Vector2.up * jumpForce;
            jump = false;
        }
    }

    /// <summary>
    /// Mirrors the character by negating localScale.x; child transforms such as arrowSpawn mirror
    /// with it.
    /// </summary>
    private void Flip()
	{
		facingRight = !facingRight;
		Vector3 theScale = transform.localScale;
		theScale.x *= -1;
		transform.localScale = theScale;
    }

    /// <summary>
    /// Releases the shared attack lock after 0.75 s.
    /// </summary>
    IEnumerator AttackCD()
    {
        yield return new WaitForSeconds(0.75f);
        attackOnCD = false;
    }

    /// <summary>
    /// Counts down from 5 to 1 over five seconds, then clears the digit, restores the ready icon
    /// and frees Action2.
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
    /// After a 0.4 s windup, pushes the character up and away from the shot (650 sideways, 350 up)
    /// and spawns the charged arrow; movement stays locked for 0.95 s in total.
    /// </summary>
    IEnumerator Attack2()
    {
        isAttacking = true;
        yield return new WaitForSeconds(0.4f);
        if (shootRight)
        {
            audioController.GetComponent<AudioController>().ChargedArrow();
            GetComponent<Rigidbody2D>().AddForce(Vector2.left * 650);
            GetComponent<Rigidbody2D>().AddForce(Vector2.up * 350);
            Instantiate(chargedArrow1, arrowSpawn.position, arrowSpawn.rotation);
        }
        else
        {
            audioController.GetComponent<AudioController>().ChargedArrow();
            GetComponent<Rigidbody2D>().AddForce(Vector2.right * 650);
            GetComponent<Rigidbody2D>().AddForce(Vector2.up * 350);
            Instantiate(chargedArrow2, arrowSpawn.position, arrowSpawn.rotation);
        }
        yield return new WaitForSeconds(0.55f);
        isAttacking = false;
    }

    /// <summary>
    /// Movement is released at 0.28 s, in the same step that spawns the ult arrow at ultArrowSpawn.
    /// </summary>
    IEnumerator Ult()
    {
        yield return new WaitForSeconds(0.28f);
        isAttacking = false;
        if (shootRight)
        {
            audioController.GetComponent<AudioController>().ArcherUlt();
            Instantiate(ultArrow1, ultArrowSpawn.position, ultArrowSpawn.rotation);
        }
        else
        {
            audioController.GetComponent<AudioController>().ArcherUlt();
            Instantiate(ultArrow2, ultArrowSpawn.position, ultArrowSpawn.rotation);
        }
    }

    /// <summary>
    /// After 0.2 s, frees movement and turning, then spawns the arrow for the current shootRight
    /// direction.
    /// </summary>
    IEnumerator ArrowSpawn()
    {
        yield return new WaitForSeconds(0.2f);
        isAttacking = false;
        shooting = false;
        if (shootRight)
        {
            audioController.GetComponent<AudioController>().ArcherShoot();
            Instantiate(arrowPre, arrowSpawn.position, arrowSpawn.rotation);
        }
        else
        {
            audioController.GetComponent<AudioController>().ArcherShoot();
            Instantiate(arrowPre2, arrowSpawn.position, arrowSpawn.rotation);
        }
        
    }

    /// <summary>
    /// Each tag is tested in its own if, and the character's own flags decide which ones apply.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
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
        // A light enemy hit costs 5 HP and starts hit stun; the knockback coroutine is picked by
        // comparing x positions, pushing away from the attack's object.
        if (col.gameObject.tag == "EnemyAttack1" && !justHit)
        {
            justHit = true;
            hitStunned = true;
            anim.SetTrigger("Hit");
            CameraController.GetComponent<LevelController>().player1HP -= 5;
            StartCoroutine(HitStunOver());
            if (this.transform.position.x >= col.gameObject.transform.position.x)
            {
                StartCoroutine(KnockBackRight());
            }
            if (this.transform.position.x <= col.gameObject.transform.position.x)
            {
                StartCoroutine(KnockBackLeft());
            }
        }

        // Same as EnemyAttack1 but costs 10 HP.
        if (col.gameObject.tag == "EnemyAttack2" && !justHit)
        {
            justHit = true;
            hitStunned = true;
            anim.SetTrigger("Hit");
            CameraController.GetComponent<LevelController>().player1HP -= 10;
            StartCoroutine(HitStunOver());
            if (this.transform.position.x >= col.gameObject.transform.position.x)
            {
                StartCoroutine(KnockBackRight());
            }
            if (this.transform.position.x <= col.gameObject.transform.position.x)
            {
                StartCoroutine(KnockBackLeft());
            }
        }

        // A bomb explosion is handled like EnemyAttack2.
        if (col.gameObject.tag == "GobBombExplode" && !justHit)
        {
            justHit = true;
            hitStunned = true;
            anim.SetTrigger("Hit");
            CameraController.GetComponent<LevelController>().player1HP -= 10;
            StartCoroutine(HitStunOver());
            if (this.transform.position.x >= col.gameObject.transform.position.x)
            {
                StartCoroutine(KnockBackRight());
            }
            if (this.transform.position.x <= col.gameObject.transform.position.x)
            {
                StartCoroutine(KnockBackLeft());
            }
        }

        // Adds 10 ult charge; no upper limit is applied here.
        if (col.gameObject.tag == "SmallUltPot" && !itemPickup)
        {
            itemPickup = true;
            audioController.GetComponent<AudioController>().PlayPotion();
            CameraController.GetComponent<LevelController>().p1UltCharge += 10;
            StartCoroutine(ItemPickupOver());
        }

        // Fills ult charge to exactly 100, which is the threshold the ult input checks.
        if (col.gameObject.tag == "LargeUltPot" && !itemPickup)
        {
            itemPickup = true;
            audioController.GetComponent<AudioController>().PlayPotion();
            CameraController.GetComponent<LevelController>().p1UltCharge = 100;
            StartCoroutine(ItemPickupOver());
        }

        // Sets HP to 80, the same value the small potion clamps to.
        if (col.gameObject.tag == "LargeHealthPot" && !itemPickup)
        {
            itemPickup = true;
            anim.SetTrigger("PickUp");
            healEffect.SetActive(true);
            audioController.GetComponent<AudioController>().PlayPotion();
            CameraController.GetComponent<LevelController>().player1HP = 80;
            StartCoroutine(ItemPickupOver());
        }

        // Adds 20 HP and then clamps to 80; for example, 70 becomes 90 and then 80.
        if (col.gameObject.tag == "SmallHealthPot" && !itemPickup)
        {
            itemPickup = true;
            anim.SetTrigger("PickUp");
            healEffect.SetActive(true);
            audioController.GetComponent<AudioController>().PlayPotion();
            CameraController.GetComponent<LevelController>().player1HP += 20;
            if (CameraController.GetComponent<LevelController>().player1HP > 80)
            {
                CameraController.GetComponent<LevelController>().player1HP = 80;
            }
            StartCoroutine(ItemPickupOver());
        }

        // Costs 5 HP and bounces the player: up by 1800 when level with or above the spikes,
        // otherwise down and to the right. Only justHit gates it, and it does not set justHit.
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

        // On falling into a hole, costs 10 HP and teleports to respawn; no justHit check applies.
        if (col.gameObject.tag == "Respawn")
        {
            audioController.GetComponent<AudioController>().FallHole();
            CameraController.GetComponent<LevelController>().player1HP -= 10;
            transform.position = respawn.position;
            anim.SetTrigger("Hit");
        }

        // Applies knockback at once, without the 0.1 s delay, velocity reset or trapped check used
        // by the KnockBack coroutines.
        if (col.gameObject.tag == "EneKB" && !justHit)
        {
            justHit = true;
            hitStunned = true;
            anim.SetTrigger("Hit");
            CameraController.GetComponent<LevelController>().player1HP -= 10;
            StartCoroutine(HitStunOver());
            if (this.transform.position.x >= col.gameObject.transform.position.x)
            {
                rb2d.AddForce(Vector2.right * 750);
                rb2d.AddForce(Vector2.up * 400);
            }
            if (this.transform.position.x <= col.gameObject.transform.position.x)
            {
                rb2d.AddForce(Vector2.left * 750);
                rb2d.AddForce(Vector2.up * 400);
            }
        }

        // Freezes the character until a GO trigger clears hitStunned.
        if (col.gameObject.tag == "STOP")
        {
            hitStunned = true;
            anim.SetFloat("Speed", 0);
        }

        if (col.gameObject.tag == "GO")
        {
            hitStunned = false;
        }
    }

    /// <summary>
    /// Leaving ice or a jail clears the matching flag set in OnTriggerEnter2D.
    /// </summary>
    void OnTriggerExit2D(Collider2D col)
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
    /// Re-enables pickups after 0.5 s and hides the heal effect after 1 s.
    /// </summary>
    IEnumerator ItemPickupOver()
    {
        yield return new WaitForSeconds(0.5f);
        itemPickup = false;
        yield return new WaitForSeconds(0.5f);
        healEffect.SetActive(false);
    }

    /// <summary>
    /// Moves the player and groundCheckGO to layer 28, then blinks the sprite alpha between 0.5 and
    /// 1 every 0.1 s. Stun ends at 0.7 s, and justHit and the layers reset at 1.7 s.
    /// </summary>
    IEnumerator HitStunOver()
    {
        audioController.GetComponent<AudioController>().PlayerHit2();
        gameObject.layer = 28;
        groundCheckGO.layer = 28;
        yield return new WaitForSeconds(0.2f);
        gameObject.GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 0.5f);
        yield return new WaitForSeconds(0.1f);
        gameObject.GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 1f);
        yield return new WaitForSeconds(0.1f);
        gameObject.GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 0.5f);
        yield return new WaitForSeconds(0.1f);
        gameObject.GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 1f);
        yield return new WaitForSeconds(0.1f);
        gameObject.GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 0.5f);
        yield return new WaitForSeconds(0.1f);
        gameObject.GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 1f);
        // A character whose death has started keeps its stun and justHit flags, so it stays
        // frozen.
        if (!deathStarted)
        {
            hitStunned = false;
        }
        yield return new WaitForSeconds(0.1f);
        gameObject.GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 0.5f);
        yield return new WaitForSeconds(0.1f);
        gameObject.GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 1f);
        yield return new WaitForSeconds(0.1f);
        gameObject.GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 0.5f);
        yield return new WaitForSeconds(0.1f);
        gameObject.GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 1f);
        yield return new WaitForSeconds(0.1f);
        gameObject.GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 0.5f);
        yield return new WaitForSeconds(0.1f);
        gameObject.GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 1f);
        yield return new WaitForSeconds(0.1f);
        gameObject.GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 0.5f);
        yield return new WaitForSeconds(0.1f);
        gameObject.GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 1f);
        yield return new WaitForSeconds(0.1f);
        gameObject.GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 0.5f);
        yield return new WaitForSeconds(0.1f);
        gameObject.GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 1f);
        if (!deathStarted)
        {
            justHit = false;
        }
        // Layers return to 8 whether or not death has started.
        gameObject.layer = 8;
        groundCheckGO.layer = 8;
    }

    /// <summary>
    /// After 0.1 s, zeros velocity and pushes right and up, unless the character is trapped.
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

    /// <summary>
    /// Mirror of KnockBackRight, pushing left.
    /// </summary>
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
    /// Started by name so that OnBecameVisible can stop it with StopCoroutine(string), which only
    /// stops coroutines started by name.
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

    /// <summary>
    /// Staying off screen for 0.75 s sets HP to 0, and the next Update then starts the death
    /// sequence.
    /// </summary>
    IEnumerator CheckOnScreen()
    {
        yield return new WaitForSeconds(0.75f);
        if (!onScreen)
        {
            CameraController.GetComponent<LevelController>().player1HP = 0;
        }
    }

    /// <summary>
    /// Plays the death sound, waits two seconds, flags the level and destroys this object, which
    /// also stops its running coroutines.
    /// </summary>
    IEnumerator Death()
    {
        audioController.GetComponent<AudioController>().PlayerDeath();
        yield return new WaitForSeconds(2f);
        CameraController.GetComponent<LevelController>().player1Dead = true;
        Destroy(this.gameObject);
    }
}
