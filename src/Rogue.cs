    /*
     * Controls one player character in a 2D Unity scene. Update reads Rewired input every frame
     * and turns it into flags and the horizontal axis h, and FixedUpdate then applies movement,
     * jumping and gravity shaping from them. Attacks, cooldowns, hit blinking, knockback and death
     * run as coroutines that set and clear shared booleans such as attackOnCD, hitStunned,
     * justHit, shooting and ulting. Health, ult charge, pause and story state live on the
     * LevelController found on CameraController, and this class reads and writes player1HP and
     * p1UltCharge there directly. Trigger contacts with tagged objects apply damage, pickups, ice
     * and traps.
     */
    using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Pathfinding;
using Rewired;

public class Rogue : MonoBehaviour {

	/// <summary>
	/// While falling, FixedUpdate adds gravity times (fallMultiplier - 1), so with a gravity scale
	/// of 1 a fall accelerates at 2.5 times normal gravity.
	/// </summary>
	public float fallMultiplier = 2.5f;
	/// <summary>
	/// Applied only while rising with Jump released, so letting go early shortens the jump.
	/// </summary>
	public float lowJumpMultiplier = 2.5f;

	/// <summary>
	/// Force per physics step is scaled by the axis value h, and maxSpeed caps horizontal speed in
	/// PlayerMove.
	/// </summary>
	public float moveForce = 385f;
	public float maxSpeed = 5f;
    /// <summary>
    /// Used as a velocity, not a force: PlayerMove sets the velocity to straight up, which also
    /// zeroes horizontal speed at takeoff.
    /// </summary>
    public float jumpForce = 1f;

    /// <summary>
    /// Must carry a LevelController. Every access calls GetComponent again and caches nothing.
    /// </summary>
    public GameObject CameraController;
	public GameObject audioController;
	private Rigidbody2D rb2d;

	private float h;
	/// <summary>
	/// Combo step, from 1 to 3. See the comment in Update and ComboTimeout.
	/// </summary>
	private int attackNumber = 1;

	public Transform respawn;
	[HideInInspector] public bool facingRight = true;

	/// <summary>
	/// Countdown digits shown on attack2CDNum by Attack2CD, from CDNum4 down to CDNum1, one per
	/// second.
	/// </summary>
	public Sprite CDNum1;
	public Sprite CDNum2;
	public Sprite CDNum3;
	public Sprite CDNum4;

	public GameObject attack2CDNum;

	/// <summary>
	/// attackOnCD blocks both attacks. attack2OnCD blocks only the knife throw and lasts about 4 s.
	/// </summary>
	private bool attackOnCD;
	private bool attack2OnCD;
	private bool justUlted;
	private bool ulting;
	private bool itemPickup;
	private bool shooting;
	private bool onIce;
	private bool trapped;
	/// <summary>
	/// hitStunned blocks attacks, jumping and PlayerMove. justHit makes the tagged damage checks
	/// skip. Once death starts, neither is cleared again.
	/// </summary>
	private bool hitStunned;
	private bool justHit;

	public SpriteRenderer spRend;
	Color col;

	/// <summary>
	/// Prefabs 1 to 3 are spawned when facing right and 4 to 6 when facing left, all at firePoint1.
	/// </summary>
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

	//jump stuff
	public float jumpMoveSpeed;
	public Transform groundCheck;
	public GameObject groundCheckGO;
	public LayerMask groundLayer;
	private bool grounded;

	/// <summary>
	/// Direction of lunges and knives. PlayerMove only updates it when not shooting, so a throw
	/// keeps the facing it started with.
	/// </summary>
	private bool shootRight;

	/// <summary>
	/// Read once in Awake, so changing it afterwards has no effect.
	/// </summary>
	public int playerId;
	private Player player;
	private Animator anim;

	/// <summary>
	/// Set in Update and consumed in FixedUpdate, because input is sampled per frame but velocity
	/// is changed per physics step.
	/// </summary>
	[HideInInspector] public bool jump;

	private float buttonTimer;
	private float startTime;

	public GameObject healEffect;

	void Awake ()
    {
		spRend = GetComponent<SpriteRenderer> ();
		player = ReInput.players.GetPlayer(playerId);
		anim = GetComponent <Animator> ();
		rb2d = GetComponent<Rigidbody2D> ();
		attack2UI.GetComponent<SpriteRenderer>().sprite = attack2UI1;
	}

	void Start(){
		ulting = false;
		shootRight = true;
	}

	void Update()
    {
		// deathStarted makes this run only once. Setting hitStunned and justHit stops input and
		// damage, and HitStunOver checks deathStarted so it won't clear them.
		if (CameraController.GetComponent<LevelController> ().player1HP <= 0 && !deathStarted) {
			deathStarted = true;
			anim.SetTrigger ("Dead");
			hitStunned = true;
			justHit = true;
			StartCoroutine (Death ());
		}

		// Box check relative to the pivot. At (0,0) it spans x from -0.35 to 0.4 and y from -0.1
		// to 0.065, and any groundLayer collider inside it counts as ground.
		grounded = Physics2D.OverlapArea (new Vector2 (transform.position.x-0.35f, transform.position.y + 0.065f), new Vector2 (transform.position.x+0.4f, transform.position.y - 0.1f), groundLayer);

		//jump stuff
		if (grounded) {
			anim.SetBool ("Grounded", true);
		} else {
			anim.SetBool ("Grounded", false);
		}

		//attack 1
		if (player.GetButtonDown ("Action1")) {
			// A fresh press during a story sets both timers to now, so buttonTimer measures only
			// the current hold.
			if (CameraController.GetComponent<LevelController> ().storyActive) {
				startTime = Time.time;
				buttonTimer = startTime;
			}

			// The same press also attacks, unless paused, stunned or on cooldown.
			if (!attackOnCD && !hitStunned && !CameraController.GetComponent<LevelController> ().isPaused) {
				// Combo: the first press swings and sets 2. A second press within ComboTimeout's 0.6 s
				// stabs, sets 3, and AttackCD puts it back to 1 and locks attacks for 0.8 s.
				if (attackNumber == 1) {
					audioController.GetComponent<AudioController>().RogueSwing ();
					anim.SetTrigger ("Attack");
					// The first swing lunges with a force of 100 in the facing direction, and the
					// stab below uses 300.
					if (shootRight == true) {
						rb2d.AddForce (Vector2.right * 100);
					} else {
						rb2d.AddForce (Vector2.left * 100);
					}
					attackNumber = attackNumber + 1;
					StartCoroutine (ComboTimeout ());
				} else if (attackNumber == 2) {
					attackOnCD = true;
					if (shootRight == true) {
						rb2d.AddForce (Vector2.right * 300);
					} else {
						rb2d.AddForce (Vector2.left * 300);
					}

					audioController.GetComponent<AudioController>().RogueStab ();
					anim.SetTrigger ("Combo1");
					attackNumber = attackNumber + 1;
					attackOnCD = true;
					StartCoroutine (AttackCD ());
				}
			}
		}

		if (player.GetButton ("Action1") && 
			CameraController.GetComponent<LevelController> ().storyActive) {
			buttonTimer = buttonTimer + Time.deltaTime;
			// Example: pressed at t = 10, startTime is 10, and after just over 2 s of held frames
			// buttonTimer passes 12 and the story is skipped.
			if (buttonTimer > startTime + 2) {
				CameraController.GetComponent<LevelController> ().skipStory = true;
			}
		}

		if (player.GetButtonUp ("Action1") && 
			CameraController.GetComponent<LevelController> ().storyActive) {
			buttonTimer = 0;
		}

		//attack2
		if (player.GetButtonDown ("Action2")) {
			// Both cooldowns must be clear. shooting freezes turning until KnifeSpawn fires 0.3 s
			// later, and the icon stays on attack2UI2 until Attack2CD restores it.
			if (!attackOnCD && !attack2OnCD && !hitStunned && !CameraController.GetComponent<LevelController> ().isPaused) {
				attack2UI.GetComponent<SpriteRenderer>().sprite = attack2UI2;
				audioController.GetComponent<AudioController> ().ThrowKnife ();
				anim.SetTrigger ("Attack2");
                shooting = true;
				StartCoroutine (KnifeSpawn ());
				attackOnCD = true;
				attack2OnCD = true;
				StartCoroutine (AttackCD ());
				StartCoroutine (Attack2CD ());
			}
		}

		//ult
		if (player.GetButtonDown ("Action3") && CameraController.GetComponent<LevelController> ().p1UltCharge >= 100 && !CameraController.GetComponent<LevelController> ().isPaused) {
			CameraController.GetComponent<LevelController> ().p1UltCharge = 0;
			attackOnCD = true;
			StartCoroutine (AttackCD ());
			StartCoroutine (Ult ());
		}

		if (player.GetButtonDown ("Jump")) {
			if (grounded && !CameraController.GetComponent<LevelController> ().isPaused && !hitStunned && !trapped) {
				jump = true;
			}
		}

		h = player.GetAxis ("Move Horizontal");

		// Each Start press toggles the pause whatever state the character is in.
		if (player.GetButtonDown ("Start")) {
			CameraController.GetComponent<LevelController> ().PauseUnPause ();
		}
	} //end of update

	void FixedUpdate()
    {
		if (rb2d.velocity.y < 0) {
			// Example: with gravity of -9.81 and a 0.02 s fixed step, a fall loses an extra 9.81 ×
			// 1.5 × 0.02 ≈ 0.29 of vertical velocity per step.
			rb2d.velocity += Vector2.up * Physics2D.gravity.y * (fallMultiplier - 1) * Time.deltaTime;
		}else if (rb2d.velocity.y > 0 && !player.GetButton("Jump")){
			rb2d.velocity += Vector2.up * Physics2D.gravity.y * (lowJumpMultiplier-1) * Time.deltaTime;
		}

		// While stunned or trapped PlayerMove is skipped completely, so knockback forces are not
		// clamped and a queued jump waits.
		if (!hitStunned) {
			if (!trapped) {
				PlayerMove (); //You need to call the PlayerMove() function.
			}
		}
	} //end of fixedupdate

	void PlayerMove()
    {
		anim.SetFloat ("Speed", Mathf.Abs (h));

		// Force is added only while the speed along the input direction is below maxSpeed. For h =
		// 1 and vx = 5 nothing is added, but for h = -1 and vx = 5 the product is -5, so the force
		// applies and slows the character.
		if (h * rb2d.velocity.x < maxSpeed) {
			rb2d.AddForce (Vector2.right * h * moveForce);
		}

		// Any faster horizontal speed is cut back to maxSpeed, attack lunges included, on the next
		// step in which PlayerMove runs.
		if (Mathf.Abs (rb2d.velocity.x) > maxSpeed) {
			rb2d.velocity = new Vector2 (Mathf.Sign (rb2d.velocity.x) * maxSpeed, rb2d.velocity.y);
		}

		if (h > 0 && !facingRight) {
			if (!shooting) {
				shootRight = true;
				Flip ();
			}
		} else if (h < 0 && facingRight) {
			if (!shooting) {
				shootRight = false;
				Flip ();
			}
		}

		// With no input on solid ground the character stops at once. On ice it keeps sliding.
		if (h == 0 && grounded && !onIce) {
			rb2d.velocity = new Vector2 (0, rb2d.velocity.y);
		}

		if (jump)
        {
			anim.SetTrigger ("Jump");
			// Overwrites velocity, dropping any horizontal speed.
			rb2d.velocity = Vector2.up * jumpForce;
			jump = false;
		}
	} 

	/// <summary>
	/// Mirroring by a negative x scale also mirrors any child transforms.
	/// </summary>
	void Flip ()
    {
		facingRight = !facingRight;

		Vector3 theScale = transform.localScale;
		theScale.x *= -1;
		transform.localScale = theScale;
	}

	/// <summary>
	/// Resets only if no stab followed. A stab goes through AttackCD, which already sets the step
	/// to 1. Example: presses at 0 s and 0.5 s make a combo, but presses at 0 s and 0.7 s make two
	/// separate swings.
	/// </summary>
	IEnumerator ComboTimeout (){

		yield return new WaitForSeconds (0.6f);
		if (attackNumber == 2) {
			attackNumber = 1;
		}
	}

	/// <summary>
	/// Every tag test runs independently, in order, on each trigger entry.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col){
		if (col.gameObject.tag == "IceGround") {
			onIce = true;
		}

		if (col.gameObject.tag == "BoneJail") {
			anim.SetFloat ("Speed", 0);
			trapped = true;
		}

		// Enemy hits cost 5, 10 or 20 HP by tag and start the stun and invulnerability in
		// HitStunOver. Knockback pushes away from the hitter's x position.
		if (col.gameObject.tag == "EnemyAttack1" && !justHit) {
			justHit = true;
			hitStunned = true;
			anim.SetTrigger ("Hit");
			// HP is not clamped here, and Update notices zero or below and starts the death.
			CameraController.GetComponent<LevelController> ().player1HP -= 5;
			StartCoroutine (HitStunOver ());

			if (transform.position.x >= col.gameObject.transform.position.x) {
				StartCoroutine (KnockBackRight ());
			}

			if (transform.position.x <= col.gameObject.transform.position.x) {
				StartCoroutine (KnockBackLeft ());
			}
		}

		if (col.gameObject.tag == "EnemyAttack2" && !justHit) {
			justHit = true;
			hitStunned = true;
			anim.SetTrigger ("Hit");
			CameraController.GetComponent<LevelController> ().player1HP -= 10;
			StartCoroutine (HitStunOver ());

			if (transform.position.x >= col.gameObject.transform.position.x) {
				StartCoroutine (KnockBackRight ());
			}

			if (transform.position.x <= col.gameObject.transform.position.x) {
				StartCoroutine (KnockBackLeft ());
			}
		}

		if (col.gameObject.tag == "GobBombExplode" && !justHit) {
			justHit = true;
			hitStunned = true;
			anim.SetTrigger ("Hit");
			CameraController.GetComponent<LevelController> ().player1HP -= 20;
			StartCoroutine (HitStunOver ());

			if (transform.position.x >= col.gameObject.transform.position.x) {
				StartCoroutine (KnockBackRight ());
			}

			if (transform.position.x <= col.gameObject.transform.position.x) {
				StartCoroutine (KnockBackLeft ());
			}
		}

		// itemPickup stops a second potion from being collected within 0.5 s. The small ult potion
		// adds 10 without a cap, while the large one sets the charge to 100.
		if (col.gameObject.tag == "SmallUltPot" && !itemPickup) {
			itemPickup = true;
			audioController.GetComponent<AudioController>().PlayPotion();
			CameraController.GetComponent<LevelController> ().p1UltCharge += 10;
			StartCoroutine (ItemPickupOver ());
		}
		if (col.gameObject.tag == "LargeUltPot" && !itemPickup) {
			itemPickup = true;
			audioController.GetComponent<AudioController>().PlayPotion();
			CameraController.GetComponent<LevelController> ().p1UltCharge = 100;
			StartCoroutine (ItemPickupOver ());
		}
		if (col.gameObject.tag == "LargeHealthPot" && !itemPickup) {
			itemPickup = true;
			anim.SetTrigger ("PickUp");
			healEffect.SetActive (true);
			audioController.GetComponent<AudioController>().PlayPotion();
			// A large health potion sets HP straight to the maximum of 80.
			CameraController.GetComponent<LevelController> ().player1HP = 80;
			StartCoroutine (ItemPickupOver ());
		}
		if (col.gameObject.tag == "SmallHealthPot" && !itemPickup) {
			itemPickup = true;
			anim.SetTrigger ("PickUp");
			healEffect.SetActive (true);
			audioController.GetComponent<AudioController>().PlayPotion();
			// Clamped to 80, so 70 + 20 gives 80, not 90.
			CameraController.GetComponent<LevelController> ().player1HP += 20;
			if (CameraController.GetComponent<LevelController> ().player1HP > 80) {
				CameraController.GetComponent<LevelController> ().player1HP = 80;
			}
			StartCoroutine (ItemPickupOver ()); 
		}

		// There is no justHit gate, so falling into a hole always costs 10 HP before the character
		// is moved to the respawn point.
		if (col.gameObject.tag == "Respawn") {
			audioController.GetComponent<AudioController>().FallHole ();
			CameraController.GetComponent<LevelController> ().player1HP -= 10;
			transform.position = respawn.position;
			anim.SetTrigger ("Hit");
		}

		// Spikes skip a hero who is already invulnerable but set no invulnerability of their own,
		// so every other trigger entry costs 5 HP.
		if (col.gameObject.tag == "Spikes" && !justHit) {
			// Bounces up when above the spikes, and down and to the right when below them.
			anim.SetTrigger ("Hit");
			audioController.GetComponent<AudioController>().Spikes ();
			CameraController.GetComponent<LevelController> ().player1HP -= 5;
			if (transform.position.y >= col.gameObject.transform.position.y) {
				rb2d.AddForce (Vector2.up * 1800);
			}
			if (transform.position.y <= col.gameObject.transform.position.y) {
				rb2d.AddForce (Vector2.down * 1400);
				rb2d.AddForce (Vector2.right * 300);
			}
		}

		// Unlike the enemy hits above, this knockback is applied at once: 750 sideways and 400 up.
		if (col.gameObject.tag == "EneKB" && !justHit) {
			justHit = true;
			hitStunned = true;
			anim.SetTrigger ("Hit");
			CameraController.GetComponent<LevelController> ().player1HP -= 10;
			StartCoroutine (HitStunOver ());

			if (transform.position.x >= col.gameObject.transform.position.x) {
				rb2d.AddForce (Vector2.right * 750);
				rb2d.AddForce (Vector2.up * 400);
			}

			if (transform.position.x <= col.gameObject.transform.position.x) {
				rb2d.AddForce (Vector2.left * 750);
				rb2d.AddForce (Vector2.up * 400);
			}
		}

		// STOP and GO set and clear hitStunned directly, freezing control between the two
		// triggers. A running HitStunOver may also clear it.
		if (col.gameObject.tag == "STOP") {
			hitStunned = true;
			anim.SetFloat("Speed", 0);
		}

		if (col.gameObject.tag == "GO") {
			hitStunned = false;
		}
	}

	void OnTriggerExit2D(Collider2D col){
		if (col.gameObject.tag == "IceGround") {
			onIce = false;
		}

		if (col.gameObject.tag == "BoneJail") {
			trapped = false;
		}
	}

	/// <summary>
	/// Pickups unlock after 0.5 s, and the heal effect hides after 1 s in total, even for ult
	/// potions that never showed it.
	/// </summary>
	IEnumerator ItemPickupOver(){
		yield return new WaitForSeconds (.5f);
		itemPickup = false;
		yield return new WaitForSeconds (.5f);
		healEffect.SetActive (false);
	}

	IEnumerator AttackCD(){
		attackNumber = 1;
		yield return new WaitForSeconds (0.8f);
		attackOnCD = false;
	}

	/// <summary>
	/// About 4 s cooldown, with the digit counting down once per second before the icon resets.
	/// </summary>
	IEnumerator Attack2CD(){
		attack2CDNum.GetComponent<SpriteRenderer>().sprite = CDNum4;
		yield return new WaitForSeconds (1f);
		attack2CDNum.GetComponent<SpriteRenderer>().sprite = CDNum3;
		yield return new WaitForSeconds (1f);
		attack2CDNum.GetComponent<SpriteRenderer>().sprite = CDNum2;
		yield return new WaitForSeconds (1f);
		attack2CDNum.GetComponent<SpriteRenderer>().sprite = CDNum1;
		yield return new WaitForSeconds (1f);
		attack2CDNum.GetComponent<SpriteRenderer>().sprite = null;
		attack2UI.GetComponent<SpriteRenderer>().sprite = attack2UI1;
		attack2OnCD = false;
	}

	/// <summary>
	/// After 0.15 s it pushes 900 in the facing direction, then after 0.25 s more it adds 700
	/// sideways and 500 up.
	/// </summary>
	IEnumerator Attack2Charge(){
		if (shootRight == true) {
			yield return new WaitForSeconds (0.15f);
			rb2d.AddForce (Vector2.right * 900);
			yield return new WaitForSeconds (0.25f);
			rb2d.AddForce (Vector2.right * 700);
			rb2d.AddForce (Vector2.up * 500);
		} else {
			yield return new WaitForSeconds (0.15f);
			rb2d.AddForce (Vector2.left * 900);
			yield return new WaitForSeconds (0.25f);
			rb2d.AddForce (Vector2.left * 700);
			rb2d.AddForce (Vector2.up * 500);
		}
	}

	/// <summary>
	/// Lasts about 7.7 s in total, with hitBox inactive and the sprite blinking at the start and
	/// end. While ulting is set, HitStunOver's blinking stays off the colour.
	/// </summary>
	IEnumerator Ult(){
		hitBox.SetActive (false);
		audioController.GetComponent<AudioController>().RogueUlt ();
		ulting = true;
		yield return new WaitForSeconds (.1f);
		GetComponent<SpriteRenderer> ().material.color = new Color (1, 1, 1, .5f);
		yield return new WaitForSeconds (.2f);
		GetComponent<SpriteRenderer> ().material.color = new Color (1, 1, 1, 1f);
		yield return new WaitForSeconds (.2f);
		GetComponent<SpriteRenderer> ().material.color = new Color (1, 1, 1, .5f);
		yield return new WaitForSeconds (.2f);
		GetComponent<SpriteRenderer> ().material.color = new Color (1, 1, 1, 1f);
		yield return new WaitForSeconds (.2f);
		GetComponent<SpriteRenderer> ().material.color = new Color (1, 1, 1, .5f);
		yield return new WaitForSeconds (6f);
		GetComponent<SpriteRenderer> ().material.color = new Color (1, 1, 1, 1f);
		yield return new WaitForSeconds (.2f);
		GetComponent<SpriteRenderer> ().material.color = new Color (1, 1, 1, .5f);
		yield return new WaitForSeconds (.2f);
		GetComponent<SpriteRenderer> ().material.color = new Color (1, 1, 1, 1f);
		yield return new WaitForSeconds (.2f);
		GetComponent<SpriteRenderer> ().material.color = new Color (1, 1, 1, .5f);
		yield return new WaitForSeconds (.2f);
		GetComponent<SpriteRenderer> ().material.color = new Color (1, 1, 1, 1f);
		ulting = false;
		hitBox.SetActive (true);
	}

	/// <summary>
	/// Moves the object and its ground check to layer 28 for the whole window. Control returns
	/// after 0.7 s, while justHit and the layer are restored after 1.7 s.
	/// </summary>
	IEnumerator HitStunOver(){
		audioController.GetComponent<AudioController>().PlayerHit2 ();
		gameObject.layer = 28;
		groundCheckGO.layer = 28;
		yield return new WaitForSeconds (.2f);
		if (!ulting) {
			GetComponent<SpriteRenderer> ().material.color = new Color (1, 1, 1, .5f);
		}
		yield return new WaitForSeconds (.1f);
		if (!ulting) {
			GetComponent<SpriteRenderer> ().material.color = new Color (1, 1, 1, 1f);
		}
		yield return new WaitForSeconds (.1f);
		if (!ulting) {
			GetComponent<SpriteRenderer> ().material.color = new Color (1, 1, 1, .5f);
		}
		yield return new WaitForSeconds (.1f);
		if (!ulting) {
			GetComponent<SpriteRenderer> ().material.color = new Color (1, 1, 1, 1f);
		}
		yield return new WaitForSeconds (.1f);
		if (!ulting) {
			GetComponent<SpriteRenderer> ().material.color = new Color (1, 1, 1, .5f);
		}
		yield return new WaitForSeconds (.1f);
		if (!ulting) {
			GetComponent<SpriteRenderer> ().material.color = new Color (1, 1, 1, 1f);
		}
		if (!deathStarted) {
			hitStunned = false;
		}
		yield return new WaitForSeconds (.1f);
		if (!ulting) {
			GetComponent<SpriteRenderer> ().material.color = new Color (1, 1, 1, .5f);
		}
		yield return new WaitForSeconds (.1f);
		if (!ulting) {
			GetComponent<SpriteRenderer> ().material.color = new Color (1, 1, 1, 1f);
		}
		yield return new WaitForSeconds (.1f);
		if (!ulting) {
			GetComponent<SpriteRenderer> ().material.color = new Color (1, 1, 1, .5f);
		}
		yield return new WaitForSeconds (.1f);
		if (!ulting) {
			GetComponent<SpriteRenderer> ().material.color = new Color (1, 1, 1, 1f);
		}
		yield return new WaitForSeconds (.1f);
		if (!ulting) {
			GetComponent<SpriteRenderer> ().material.color = new Color (1, 1, 1, .5f);
		}
		yield return new WaitForSeconds (.1f);
		if (!ulting) {
			GetComponent<SpriteRenderer> ().material.color = new Color (1, 1, 1, 1f);
		}
		yield return new WaitForSeconds (.1f);
		if (!ulting) {
			GetComponent<SpriteRenderer> ().material.color = new Color (1, 1, 1, .5f);
		}
		yield return new WaitForSeconds (.1f);
		if (!ulting) {
			GetComponent<SpriteRenderer> ().material.color = new Color (1, 1, 1, 1f);
		}
		yield return new WaitForSeconds (.1f);
		if (!ulting) {
			GetComponent<SpriteRenderer> ().material.color = new Color (1, 1, 1, .5f);
		}
		yield return new WaitForSeconds (.1f);
		if (!ulting) {
			GetComponent<SpriteRenderer> ().material.color = new Color (1, 1, 1, 1f);
		}
		if (!deathStarted) {
			justHit = false;
		}
		gameObject.layer = 8;
		groundCheckGO.layer = 8;
	}

	/// <summary>
	/// Waits 0.1 s, then replaces the current motion with a fixed push, unless the character is
	/// trapped.
	/// </summary>
	IEnumerator KnockBackRight(){
		yield return new WaitForSeconds (.1f);
		if (!trapped) {
			rb2d.velocity = Vector2.zero;
			rb2d.AddForce (Vector2.right * 450);
			rb2d.AddForce (Vector2.up * 200);
		}
	}

	IEnumerator KnockBackLeft(){
		yield return new WaitForSeconds (.1f);
		if (!trapped) {
			rb2d.velocity = Vector2.zero;
			rb2d.AddForce (Vector2.left * 450);
			rb2d.AddForce (Vector2.up * 200);
		}
	}

	/// <summary>
	/// The knife set is picked by shootRight when they spawn, and PlayerMove could not change it
	/// during the wait.
	/// </summary>
	IEnumerator KnifeSpawn(){
		yield return new WaitForSeconds (0.3f);
        shooting = false;
        if (shootRight) {
			Instantiate (knifePre1, firePoint1.position, firePoint1.rotation);
			Instantiate (knifePre2, firePoint1.position, firePoint1.rotation);
			Instantiate (knifePre3, firePoint1.position, firePoint1.rotation);
		} else {
			Instantiate (knifePre4, firePoint1.position, firePoint1.rotation);
			Instantiate (knifePre5, firePoint1.position, firePoint1.rotation);
			Instantiate (knifePre6, firePoint1.position, firePoint1.rotation);
		}
	}

	private bool onScreen;
	/// <summary>
	/// Started by name so OnBecameVisible can stop it, and staying off-screen for 0.75 s sets HP to
	/// 0, which Update turns into death.
	/// </summary>
	void OnBecameInvisible(){
		onScreen = false;
		StartCoroutine ("CheckOnScreen");
	}

	void OnBecameVisible(){
		onScreen = true;
		StopCoroutine ("CheckOnScreen");
	}

	IEnumerator CheckOnScreen(){
		yield return new WaitForSeconds(.75f);
		if (!onScreen) {
			CameraController.GetComponent<LevelController> ().player1HP = 0;
		}
	}

    private bool deathStarted;

    /// <summary>
    /// After 2 s it reports the death and destroys the object, which also ends its remaining
    /// coroutines.
    /// </summary>
    IEnumerator Death (){
		audioController.GetComponent<AudioController> ().PlayerDeath ();
		yield return new WaitForSeconds (2f);
		CameraController.GetComponent<LevelController> ().player1Dead = true;
		Destroy (gameObject);
	}
}
