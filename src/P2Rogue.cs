/*
 * Controls player two's rogue character. Each frame, Update reads Rewired input for this playerId
 * and sets intent and attack state, and FixedUpdate applies movement and jump physics from that
 * intent through PlayerMove. Health, ult charge, pause, story and death flags are not stored here;
 * they live on the LevelController component of CameraController, which is fetched and written on
 * every access. Timed behaviour (cooldowns, combo window, hit stun, knockback, knife spawn,
 * ultimate, off-screen and death handling) runs as coroutines that later clear the boolean flags
 * Update and FixedUpdate test.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Pathfinding;
using Rewired;

public class P2Rogue : MonoBehaviour {

	/// <summary>
	/// Object whose LevelController holds the shared HP, ult charge, pause and story state this
	/// script reads and changes.
	/// </summary>
	public GameObject CameraController;
	public GameObject audioController;
	private Rigidbody2D rb2d;
	private float h;
	public Transform respawn;

	/// <summary>
	/// Countdown digits that Attack2CD shows on attack2CDNum, from CDNum4 down to CDNum1, one per
	/// second.
	/// </summary>
	public Sprite CDNum1;
	public Sprite CDNum2;
	public Sprite CDNum3;
	public Sprite CDNum4;

	public GameObject attack2CDNum;
    /// <summary>
    /// Blocks Action1 and Action2 until AttackCD clears it 0.8 s later.
    /// </summary>
    private bool attackOnCD;
    private bool attack2OnCD;
    private bool justUlted;
    /// <summary>
    /// True while Ult runs; HitStunOver skips its colour flashes then so they don't overwrite the
    /// ult transparency.
    /// </summary>
    private bool ulting;
	/// <summary>
	/// Debounce so overlapping potion triggers within 0.5 s give one pickup, cleared by
	/// ItemPickupOver.
	/// </summary>
	private bool itemPickup;
	/// <summary>
	/// Set from the Action2 press until KnifeSpawn fires; PlayerMove won't flip while it is set, so
	/// knives leave on the side chosen at the press.
	/// </summary>
	private bool shooting;
	private bool onIce;
	/// <summary>
	/// Set while inside a BoneJail trigger; stops movement, jumping and knockback.
	/// </summary>
	private bool trapped;
	/// <summary>
	/// Blocks movement, jumping and the two basic attacks; set by hits, death and STOP triggers.
	/// </summary>
	private bool hitStunned;
	/// <summary>
	/// Invulnerability window: enemy damage triggers are ignored while it is true, until
	/// HitStunOver ends.
	/// </summary>
	private bool justHit;
	public SpriteRenderer spRend;
	private Color col;
	public Transform knifePre1;
	public Transform knifePre2;
	public Transform knifePre3;
	public Transform knifePre4;
	public Transform knifePre5;
	public Transform knifePre6;
	public Transform firePoint1;
	public Transform firePoint2;
    public Sprite attack2UI1;
    public Sprite attack2UI2;
    public GameObject attack2UI;
    public GameObject hitBox;
    /// <summary>
    /// Combo step: 1 allows the swing, 2 allows the stab, 3 after the stab until AttackCD resets it
    /// to 1.
    /// </summary>
    private int attackNumber = 1;

    
	/// <summary>
	/// With 2.5, falling adds 1.5 times gravity on top of normal gravity, so descents are faster
	/// than ascents.
	/// </summary>
	public float fallMultiplier = 2.5f;
	/// <summary>
	/// Extra gravity used while rising with Jump released, so a tapped jump is lower than a held
	/// one.
	/// </summary>
	public float lowJumpMultiplier = 2.5f;

    public float jumpMoveSpeed;
    public Transform groundCheck;
	public GameObject groundCheckGO;
    public LayerMask groundLayer;
    private bool grounded;
    public float moveForce = 385f;
	public float maxSpeed = 5f;
	public float jumpForce = 1f;
	public int playerId = 1;
    /// <summary>
    /// Direction for attack lunges and knife prefabs; follows Flip, but not while shooting.
    /// </summary>
    private bool shootRight;

    private Player player;
    [HideInInspector] public bool facingRight = true;
    private Animator anim;
    [HideInInspector] public bool jump = false;
    /// <summary>
    /// Hold-to-skip timer for story scenes, set on the Action1 press and grown while held.
    /// </summary>
    private float buttonTimer;
    private float startTime;
    public GameObject healEffect;
    private bool deathStarted = false;
    /// <summary>
    /// Updated by the visibility callbacks and checked by CheckOnScreen after its delay.
    /// </summary>
    private bool onScreen;

    void Awake()
    {
        spRend = GetComponent<SpriteRenderer>();
        // Binds the Rewired player for the inspector-set playerId, which every input read in
        // Update uses.
        player = ReInput.players.GetPlayer(playerId);
        //Get the animator component
        anim = GetComponent<Animator>();
        rb2d = GetComponent<Rigidbody2D>();
        // Starts the knife ability icon in its ready state; Attack2CD sets it back to this when
        // the cooldown ends.
        attack2UI.GetComponent<SpriteRenderer>().sprite = attack2UI1;
    }

    void Start()
    {
        ulting = false;
        shootRight = true;
    }
	// Update is called once per frame
	void Update()
    {
        // Runs once thanks to deathStarted; setting hitStunned and justHit blocks input and
        // damage, and HitStunOver won't clear them once deathStarted is set.
        if (CameraController.GetComponent<LevelController>().player2HP <= 0 && !deathStarted)
        {
            deathStarted = true;
            anim.SetTrigger("Dead");
            hitStunned = true;
            justHit = true;
            StartCoroutine(Death());
        }
        //Checking if the player is grounded
        grounded = Physics2D.OverlapArea(new Vector2(transform.position.x - 0.35f, transform.position.y + 0.065f), new Vector2(transform.position.x + 0.4f, transform.position.y - 0.1f), groundLayer);
        if (grounded == true)
            anim.SetBool("Grounded", true);
        else
            anim.SetBool("Grounded", false);
        // One press serves two uses: starting the story skip timer and advancing the melee combo.
        if (player.GetButtonDown("Action1"))
        {
            if (CameraController.GetComponent<LevelController>().storyActive == true)
            {
                startTime = Time.time;
                buttonTimer = startTime;
            }
            if (!attackOnCD && !hitStunned && !CameraController.GetComponent<LevelController>().isPaused)
            {
                // First swing: small 100 lunge, step to 2, and ComboTimeout gives 0.6 s to press
                // again for the stab.
                if (attackNumber == 1)
                {
                    audioController.GetComponent<AudioController>().RogueSwing();
                    anim.SetTrigger("Attack");
                    if (shootRight == true)
                        rb2d.AddForce(Vector2.right * 100);
                    else
                        rb2d.AddForce(Vector2.left * 100);
                    attackNumber++;
                    StartCoroutine(ComboTimeout());
                }
                else if (attackNumber == 2)
                {
                    // Stab: 300 lunge, then AttackCD resets the step to 1 at once and holds the
                    // cooldown 0.8 s; swing at t=0, stab at t=0.4, next swing possible at t=1.2.
                    attackOnCD = true;
                    if (shootRight == true)
                        rb2d.AddForce(Vector2.right * 300);
                    else
                        rb2d.AddForce(Vector2.left * 300);
                    audioController.GetComponent<AudioController>().RogueStab();
                    anim.SetTrigger("Combo1");
                    attackNumber++;
                    attackOnCD = true;
                    StartCoroutine(AttackCD());
                }
            }
        }
        // buttonTimer starts equal to startTime and grows by deltaTime, so skip fires after about
        // 2 s held; with startTime 10 it must pass 12.
        if (player.GetButton("Action1"))
        {
            if (CameraController.GetComponent<LevelController>().storyActive == true)
            {
                buttonTimer += Time.deltaTime;
                if(buttonTimer > startTime + 2f)
                {
                    CameraController.GetComponent<LevelController>().skipStory = true;
                }
            }
        }
        if (player.GetButtonUp("Action1"))
        {
            if (CameraController.GetComponent<LevelController>().storyActive == true)
            {
                // Release drops the timer; the next press reassigns it from Time.time anyway.
                buttonTimer = 0;
            }
        }
        // Knife throw needs both cooldowns free: attackOnCD clears after 0.8 s, attack2OnCD after
        // the 4 s countdown in Attack2CD.
        if (player.GetButtonDown("Action2") && !attackOnCD && !attack2OnCD && !hitStunned && !CameraController.GetComponent<LevelController>().isPaused)
        {
            attack2UI.GetComponent<SpriteRenderer>().sprite = attack2UI2;
            audioController.GetComponent<AudioController>().ThrowKnife();
            anim.SetTrigger("Attack2");
            shooting = true;
            StartCoroutine(KnifeSpawn());
            attackOnCD = true;
            attack2OnCD = true;
            StartCoroutine(AttackCD());
            StartCoroutine(Attack2CD());
        }
        // Ult needs a full charge of 100 and, unlike the basic attacks, is not blocked by hit
        // stun; the charge is spent before Ult starts.
        if (player.GetButtonDown("Action3") && CameraController.GetComponent<LevelController>().p2UltCharge >= 100 && !CameraController.GetComponent<LevelController>().isPaused)
        {
            CameraController.GetComponent<LevelController>().p2UltCharge = 0;
            attackOnCD = true;
            StartCoroutine(AttackCD());
            StartCoroutine(Ult());
        }
        if (player.GetButtonDown("Jump") && grounded && !CameraController.GetComponent<LevelController>().isPaused && !hitStunned && !trapped)
        {
            // Only a request; PlayerMove consumes it in the next fixed step in which the player is
            // neither stunned nor trapped.
            jump = true;
        }
        // Read every frame, including while paused or stunned; FixedUpdate decides whether it is
        // applied.
        h = player.GetAxis ("Move Horizontal");
		if (player.GetButtonDown ("Start")) {
			CameraController.GetComponent<LevelController> ().PauseUnPause ();
		}
	}

	void FixedUpdate()
	{
		// Time.deltaTime inside FixedUpdate is the fixed step; with gravity -9.81 and multiplier
		// 2.5, falling adds -14.7 times the step to vertical speed.
		if (rb2d.velocity.y < 0) {
			rb2d.velocity += Vector2.up * Physics2D.gravity.y * (fallMultiplier - 1) * Time.deltaTime;
		} else if (rb2d.velocity.y > 0 && !player.GetButton("Jump")) {
			rb2d.velocity += Vector2.up * Physics2D.gravity.y * (lowJumpMultiplier - 1) * Time.deltaTime;
		}
		// Skipping PlayerMove while stunned or trapped also skips the speed clamp and the
		// stop-on-release, so knockback forces carry fully.
		if (!hitStunned && !trapped) 
		{
			PlayerMove ();
		}
	}
    /// <summary>
    /// Force is added only while h times horizontal velocity is below maxSpeed: running right at 6
    /// with h=1 gives 6, no force; pressing left then gives -6, so the turn force applies.
    /// </summary>
    void PlayerMove()
    {
        //Showing Animations for Player Walking
        anim.SetFloat("Speed", Mathf.Abs(h));
        //moves the player based on Input
        if (h * rb2d.velocity.x < maxSpeed)
            
            rb2d.AddForce(Vector2.right * h * moveForce);

        // Hard clamp after the force, keeping sign and vertical speed: a velocity of -7 becomes
        // -5.
        if (Mathf.Abs(rb2d.velocity.x) > maxSpeed)

			rb2d.velocity = new Vector2(Mathf.Sign(rb2d.velocity.x) * maxSpeed, rb2d.velocity.y);

        // Facing changes are held back while shooting so the knives match the direction at the
        // press.
        if (h > 0 && !facingRight)
        {
            if(!shooting)
            {
                shootRight = true;
                Flip();
            }

        }
        else if (h < 0 && facingRight && !shooting)
        {
            shootRight = false;
            Flip();
        }
        // On ground with no input the player stops dead, except on ice where existing speed is
        // kept and they slide.
        if (h == 0 && grounded && !onIce)
        {
            rb2d.velocity = new Vector2(0, rb2d.velocity.y);
        }
        //if the player jumps run the following code
        if (jump)
        {
            anim.SetTrigger("Jump");
            // Replaces the whole velocity, so jump height does not depend on prior falling speed
            // and horizontal speed is reset to zero.
            rb2d.velocity = Vector2.up * jumpForce;

            // Cleared here so one press gives one jump.
            jump = false;

        }
    }

    /// <summary>
    /// Mirrors by negating x scale, which also mirrors anything parented to this transform.
    /// </summary>
    void Flip()
    {
        facingRight = !facingRight;
        Vector3 theScale = transform.localScale;
        theScale.x *= -1;
        transform.localScale = theScale;
    }
    /// <summary>
    /// Each tag is checked on its own, so one collider can set several effects only if its tag
    /// matches more than one test.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
	{

        //Ice
        if (col.gameObject.tag == "IceGround") 
		{
            onIce = true;
        }
        if (col.gameObject.tag == "BoneJail") 
		{
            anim.SetFloat("Speed", 0);
            trapped = true;
        }
        //ENemy Attack1
        if (col.gameObject.tag == "EnemyAttack1" && !justHit) 
		{
            justHit = true;
			hitStunned = true;
			anim.SetTrigger("Hit");
            CameraController.GetComponent<LevelController>().player2HP -= 5;
			StartCoroutine (HitStunOver ());
            if (transform.position.x >= col.gameObject.transform.position.x)
            {
                StartCoroutine(KnockBackRight());
            }
            if (transform.position.x <= col.gameObject.transform.position.x)
            {
                StartCoroutine(KnockBackLeft());
            }
        }
        //ENemy Attack2
        if (col.gameObject.tag == "EnemyAttack2" && !justHit) 
		{
            justHit = true;
			hitStunned = true;
			anim.SetTrigger("Hit");
            CameraController.GetComponent<LevelController>().player2HP -= 10;
			StartCoroutine (HitStunOver ());
            if (transform.position.x >= col.gameObject.transform.position.x)
            {
                StartCoroutine(KnockBackRight());
            }
            if (transform.position.x <= col.gameObject.transform.position.x)
            {
                StartCoroutine(KnockBackLeft());
            }
        }
        //for the Goberlain Bomb
        if (col.gameObject.tag == "GobBombExplode" && !justHit) 
		{
            justHit = true;
			hitStunned = true;
			anim.SetTrigger("Hit");
            CameraController.GetComponent<LevelController>().player2HP -= 20;
			StartCoroutine (HitStunOver ());
            if (transform.position.x >= col.gameObject.transform.position.x)
            {
                StartCoroutine(KnockBackRight());
            }
            if (transform.position.x <= col.gameObject.transform.position.x)
            {
                StartCoroutine(KnockBackLeft());
            }
        }
        //Item Pickups that have been dropped by an enemy, if the player collides with it they collect it
        if (col.gameObject.tag == "SmallUltPot" && !itemPickup)
        {
            itemPickup = true;
			audioController.GetComponent<AudioController>().PlayPotion();
            CameraController.GetComponent<LevelController>().p2UltCharge += 10;
            StartCoroutine(ItemPickupOver());
        }
        //Item Pickups that have been dropped by an enemy, if the player collides with it they collect it
        if (col.gameObject.tag == "LargeUltPot" && !itemPickup)
        {
            itemPickup = true;
			audioController.GetComponent<AudioController>().PlayPotion();
            CameraController.GetComponent<LevelController>().p2UltCharge = 100;
            StartCoroutine(ItemPickupOver());
        }
        //Item Pickups that have been dropped by an enemy, if the player collides with it they collect it
        if (col.gameObject.tag == "LargeHealthPot" && !itemPickup)
        {
            itemPickup = true;
			anim.SetTrigger("PickUp");
			healEffect.SetActive (true);
			audioController.GetComponent<AudioController>().PlayPotion();
            CameraController.GetComponent<LevelController>().player2HP = 80;
            StartCoroutine(ItemPickupOver());
        }
        //Item Pickups that have been dropped by an enemy, if the player collides with it they collect it
        if (col.gameObject.tag == "SmallHealthPot" && !itemPickup)
        {
            itemPickup = true;
			anim.SetTrigger("PickUp");
			healEffect.SetActive (true);
			audioController.GetComponent<AudioController>().PlayPotion();
            CameraController.GetComponent<LevelController>().player2HP += 20;
            if (CameraController.GetComponent<LevelController>().player2HP > 80)
            {
                CameraController.GetComponent<LevelController>().player2HP = 80;
            }
            StartCoroutine(ItemPickupOver());
        }
        //if the player falls into the hole they are respawned and take damaged
        if (col.gameObject.tag == "Respawn")
        {
			audioController.GetComponent<AudioController>().FallHole();
            CameraController.GetComponent<LevelController>().player2HP -= 10;
            transform.position = respawn.position;
			anim.SetTrigger("Hit");
        }
        //if the player hits the spikes they are knocked away and take damage
        if (col.gameObject.tag == "Spikes" && !justHit)
        {
			// Reads justHit but does not set it or start HitStunOver; the push direction comes
			// from the player's height against the spike object.
			anim.SetTrigger("Hit");
			audioController.GetComponent<AudioController>().Spikes();
            CameraController.GetComponent<LevelController>().player2HP -= 5;
            if (this.transform.position.y >= col.gameObject.transform.position.y)
            {
                rb2d.AddForce(Vector2.up * 1800);
            }

            if (this.transform.position.y <= col.gameObject.transform.position.y)
            {
                rb2d.AddForce(Vector2.down * 1400);
                rb2d.AddForce(Vector2.right * 300);
            }
        }
        //if the player is hit by an enemy who is knocking them back they take higher damage, and then get knocked back themselves
        if (col.gameObject.tag == "EneKB" && !justHit)
        {
            justHit = true;
			hitStunned = true;
			anim.SetTrigger("Hit");
            CameraController.GetComponent<LevelController>().player2HP -= 10;
			StartCoroutine (HitStunOver ());
            if (this.transform.position.x >= col.gameObject.transform.position.x)
            {
                rb2d.AddForce(Vector2.right * 750);
				rb2d.AddForce (Vector2.up * 400);
            }

            if (this.transform.position.x <= col.gameObject.transform.position.x)
            {
                rb2d.AddForce(Vector2.left * 750);
				rb2d.AddForce (Vector2.up * 400);
            }
        }

		//Needed to make Swamp Beast Attacks Work
		if (col.gameObject.tag == "STOP") {
			// STOP freezes control and walking animation until a GO trigger clears hitStunned.
			hitStunned = true;
			anim.SetFloat ("Speed", 0);
		}
		if (col.gameObject.tag == "GO") {
			hitStunned = false;
		}
	}

    /// <summary>
    /// Undoes the ice and jail states set on entry.
    /// </summary>
    private void OnTriggerExit2D(Collider2D col)
    {
        //Flips a bool if the player leaves the ice
        if (col.gameObject.tag == "IceGround")
        {
            onIce = false;
        }
        if (col.gameObject.tag == "BoneJail")
        {
            trapped = false;
        }
    }

    //sets item pickups to false so they can be collected again
    IEnumerator ItemPickupOver()
    {
        // Pickups reopen after 0.5 s; the heal effect hides after a further 0.5 s.
        yield return new WaitForSeconds(.5f);
        itemPickup = false;
		yield return new WaitForSeconds(.5f);
		healEffect.SetActive (false);
    }

	IEnumerator AttackCD()
	{
        // Resets the combo at cooldown start, so after a stab or throw the next Action1 press is a
        // first swing.
        attackNumber = 1;
		yield return new WaitForSeconds (0.8f);
		attackOnCD = false;
	}
    //Cooldown UI for attack 2
    IEnumerator Attack2CD()
    {
        // 4 s countdown in 1 s steps, then clears the digit, restores the ready icon and reopens
        // the knife throw.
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
    //Attack 2 dash forward
    IEnumerator Attack2Charge()
	{
		//If the player is facing right they move to the right
        if (shootRight)
        {
			//waits for a bit before moving
            yield return new WaitForSeconds(0.15f);
            // Two-stage push in the facing direction: 0.15 s delay then 900, then 0.25 s later 700
            // more plus 500 upward.
            rb2d.AddForce(Vector2.right * 900);
			//Another delay to stop as the knife begins to shoot
            yield return new WaitForSeconds(0.25f);
			//if the player was airborne this second force moves them up
            rb2d.AddForce(Vector2.right * 700);
			rb2d.AddForce(Vector2.up * 500);
        }
		//If the player is facing left they move to the left
        else
        {
			//waits for a bit before moving
            yield return new WaitForSeconds(0.15f);
            // Mirror of the right-facing pushes.
            rb2d.AddForce(Vector2.left * 900);
			//Another delay to stop as the knife begins to shoot
            yield return new WaitForSeconds(0.25f);
			//if the player was airborne this second force moves them up
            rb2d.AddForce(Vector2.left * 700);
			rb2d.AddForce(Vector2.up * 500);
        }
    }
	//when Ult is used
    IEnumerator Ult()
    {
        // Hurtbox is disabled for the whole ult: 0.1 s, four 0.2 s flashes, 6 s held at half
        // alpha, four more 0.2 s flashes, 7.7 s in total.
        hitBox.SetActive(false);
        ulting = true;
		//Changes the player to flash quickly for almost a second
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, .5f);
        yield return new WaitForSeconds(0.2f);
        GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 1f);
        yield return new WaitForSeconds(0.2f);
        GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, .5f);
        yield return new WaitForSeconds(0.2f);
        GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 1f);
        yield return new WaitForSeconds(0.2f);
        GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, .5f);
        //waits for 6 seconds
        yield return new WaitForSeconds(6f);
		//then repeats ulting over
        GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 1f);
        yield return new WaitForSeconds(0.2f);
        GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, .5f);
        yield return new WaitForSeconds(0.2f);
        GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 1f);
        yield return new WaitForSeconds(0.2f);
        GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, .5f);
        yield return new WaitForSeconds(0.2f);
        GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 1f);
        // Ends fully opaque with the hurtbox back on.
        ulting = false;
        hitBox.SetActive(true);
    }
	//When the player has been hit
	IEnumerator HitStunOver()
	{
		// Moves the player and its ground check to layer 28 for the stun and back to layer 8 at
		// the end.
		audioController.GetComponent<AudioController> ().PlayerHit2 ();
		this.gameObject.layer = 28;
		groundCheckGO.layer = 28;
		yield return new WaitForSeconds (0.2f);
		//flashes the player a few times
		if (!ulting) 
		{
			GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, .5f);
		}
		yield return new WaitForSeconds (0.1f);
		if (!ulting) 
		{
			GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 1f);
		}
		yield return new WaitForSeconds (0.1f);
		if (!ulting) 
		{
			GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, .5f);
		}
		yield return new WaitForSeconds (0.1f);
        if (!ulting)
        {
            GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 1f);
        }
        yield return new WaitForSeconds (0.1f);
		if (!ulting) 
		{
			GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, .5f);
		}
        yield return new WaitForSeconds(.1f);
        if (!ulting)
        {
            GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 1f);
        }
		// Control returns after 0.7 s (0.2 plus five 0.1 waits) unless death has started.
		if (!deathStarted) 
		{
			hitStunned = false;
		}
		//a bit longer in to add greater effect
        yield return new WaitForSeconds(.1f);
        if (!ulting)
        {
            GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, .5f);
        }
        yield return new WaitForSeconds(.1f);
        if (!ulting)
        {
            GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 1f);
        }
        yield return new WaitForSeconds(.1f);
        if (!ulting)
        {
            GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, .5f);
        }
        yield return new WaitForSeconds(.1f);
        if (!ulting)
        {
            GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 1f);
        }
        yield return new WaitForSeconds(.1f);
        if (!ulting)
        {
            GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, .5f);
        }
        yield return new WaitForSeconds(.1f);
        if (!ulting)
        {
            GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 1f);
        }
        yield return new WaitForSeconds(.1f);
        if (!ulting)
        {
            GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, .5f);
        }
        yield return new WaitForSeconds(.1f);
        if (!ulting)
        {
            GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 1f);
        }
        yield return new WaitForSeconds(.1f);
        if (!ulting)
        {
            GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, .5f);
        }
        yield return new WaitForSeconds(.1f);
        if (!ulting)
        {
            GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 1f);
        }
        // deathStarted keeps justHit set so a dead player takes no further hits.
        if (!deathStarted)
        {
            justHit = false;
        }
		this.gameObject.layer = 8;
		groundCheckGO.layer = 8;
    }
    //enemies knock back player to the right
    IEnumerator KnockBackRight()
	{
        // 0.1 s delay lets the Hit trigger fire first; velocity is zeroed so the 450 sideways and
        // 200 up push is not added to current motion.
        yield return new WaitForSeconds(.1f);
		if (!trapped) 
		{
            rb2d.velocity = Vector2.zero;
            rb2d.AddForce (Vector2.right * 450);
			rb2d.AddForce (Vector2.up * 200);
		}
    }
	//enemies knock back player to the left
    IEnumerator KnockBackLeft()
	{
        yield return new WaitForSeconds(.1f);
		if (!trapped) 
		{
            rb2d.velocity = Vector2.zero;
            rb2d.AddForce (Vector2.left * 450);
			rb2d.AddForce (Vector2.up * 200);
		}
    }
	//Spawns 3 knives depending on the direction the player is facing
	IEnumerator KnifeSpawn()
	{
		//SLight delay
		yield return new WaitForSeconds (0.3f);
		// Clearing shooting here lets PlayerMove flip again once the knives are out.
		shooting = false;
		// Three prefabs per side, all spawned at firePoint1; direction comes from shootRight.
		if (shootRight == true) 
		{
			//Right
			Instantiate (knifePre1, firePoint1.position, firePoint1.rotation);
			Instantiate (knifePre2, firePoint1.position, firePoint1.rotation);
			Instantiate (knifePre3, firePoint1.position, firePoint1.rotation);
		} 
		else 
		{
			//Left
			Instantiate (knifePre4, firePoint1.position, firePoint1.rotation);
			Instantiate (knifePre5, firePoint1.position, firePoint1.rotation);
			Instantiate (knifePre6, firePoint1.position, firePoint1.rotation);
		}
	}

    /// <summary>
    /// Started by name so OnBecameVisible can stop it by name.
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
        // If the renderer stays unseen for 0.75 s, HP is set to 0, which Update's death check
        // picks up.
        yield return new WaitForSeconds(0.75f);
        if (onScreen == false)
        {
            CameraController.GetComponent<LevelController>().player2HP = 0;
        }
    }

    IEnumerator Death()
    {
		audioController.GetComponent<AudioController>().PlayerDeath();
        // 2 s for the death animation and sound before the level is told and the object, with its
        // coroutines, is destroyed.
        yield return new WaitForSeconds(2);
        CameraController.GetComponent<LevelController>().player2Dead = true;
        Destroy(this.gameObject);
    }

    //resets the combo if the second attack isn't used in time
    IEnumerator ComboTimeout()
    {
        yield return new WaitForSeconds(0.6f);
        // Resets only an unused swing; if the stab happened, attackNumber is already 3 or reset by
        // AttackCD.
        if (attackNumber == 2)
        {
            attackNumber = 1;
        }
    }


}
