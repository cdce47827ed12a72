using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Rewired;

//script for the Sorcerer character, main difference is shooting instead of melee attack
public class Sorc : MonoBehaviour
{
	public GameObject CameraController;
	public GameObject audioController;
	private Rigidbody2D rb2d;
	public float fallMultiplier = 2.5f;
	public float lowJumpMultiplier = 2.5f;
	[HideInInspector] public bool facingRight = true;

	//variables to control movement
	public float moveForce = 365f;
	public float maxSpeed = 5f;
	public float jumpForce = 1f;
	private float h;

	//variable to struct X coordinates
	public Transform respawn;

	//cooldown variables
	private bool attackOnCD = false;
	private bool attack2OnCD = false;
	private bool justUlted = false;
	private bool itemPickup = false;
	public Sprite CDNum1;
	public Sprite CDNum2;
	public Sprite CDNum3;
	public Sprite CDNum4;
	public Sprite CDNum5;
	public GameObject attack2CDNum;
	public Sprite attack2UI1;
	public Sprite attack2UI2;
	public GameObject attack2UI;

	//variables that control reaction to being attacked
	private bool enemyClose = false;
	private bool hitStunned = false;
	private bool justHit = false;
	private bool shootRight = false;
	private bool onIce = false;
	private bool trapped = false;

	//attack object variables
	public Transform arcaneAttack;
	public Transform arcaneATKSP;
	public Transform icePre;
	public Transform iceSpawn;
	public Transform boltPre;
	public Transform boltPre2;
	public Transform boltSpawn;
	public Transform fire1Pre;

	//variables to check if grounded
	public float jumpMoveSpeed;
	public Transform groundCheck;
	public GameObject groundCheckGO;
	private bool grounded = false;
	public LayerMask groundLayer;

	//delays time in between attack frame and actually spawning projectile to line up with animation
	private bool shooting = false;
	private bool shooting2 = false;

	public GameObject groundAttack;

	//player ID 
	public int playerId;

	//the Player object. This is how you access Rewired player objects.
	private Player player;
	private Animator anim;
	[HideInInspector] public bool jump;

	//variables for FStackAttack
	public Transform fire1;
	public Transform fire2;
	public Transform fire3;
	public Transform fire4;
	public Transform fire5;
	public Transform fire6;

	//bools and variables used for story freeze
	private float buttonTimer;
	private float startTime;

	public GameObject healEffect;

	private bool deathStarted = false;
	private bool onScreen = false;

	//Awake is called when the script instance is being loaded.
	void Awake()
	{
		//initialize the Rewired Player object for the specified Player ID
		player = ReInput.players.GetPlayer(playerId);

		//set animator to this game object
		anim = GetComponent<Animator>();

		//set player's rigidbody to the object
		rb2d = GetComponent<Rigidbody2D>();

		//reset ui
		attack2UI.GetComponent<SpriteRenderer>().sprite = attack2UI1;
	}

	void Start()
	{
		shootRight = true;
	}

	void Update()
	{
		// Runs every frame, but deathStarted makes the death trigger and coroutine fire only once.
		// Setting hitStunned and justHit blocks attacks, jumps, movement and further hits.
		// HitStunOver leaves hitStunned set once deathStarted is true.
		if (CameraController.GetComponent<LevelController>().player1HP <= 0 && !deathStarted)
		{
			deathStarted = true;
			anim.SetTrigger("Dead");
			hitStunned = true;
			justHit = true;
			StartCoroutine(Death());
		}

		//checks if grounded
		grounded = Physics2D.OverlapArea(new Vector2((transform.position.x - 0.22f), (transform.position.y + 0.065f)), new Vector2((transform.position.x + 0.243f), (transform.position.y - 0.1f)), groundLayer);

		if (grounded)
		{
			anim.SetBool("Grounded", true);
		}

		if (!grounded)
		{
			anim.SetBool("Grounded", false);
		}

		//becomes true while you're pressing a button. Checks for all buttons except Fire
		if (player.GetButtonDown("Action1"))
		{
			// During a story scene a press starts the skip timer. startTime and buttonTimer begin
			// equal, so the difference below is the time held.
			if (CameraController.GetComponent<LevelController>().storyActive)
			{
				startTime = Time.time;
				buttonTimer = startTime;
			}

			// attackOnCD is shared by all three attacks, so any attack locks out the others for
			// the 0.8s of AttackCD.
			if ((attackOnCD == false) && (hitStunned == false) && (CameraController.GetComponent<LevelController>().isPaused == false))
			{
				if (trapped == false)
				{

					anim.SetTrigger("Attack");
					shooting = true;
					StartCoroutine(BoltSpawn());
					attackOnCD = true;
					StartCoroutine(AttackCD());
				}
				else if (trapped == true)
				{
					anim.SetTrigger("Ult");
					StartCoroutine(ArcaneATKSpawn());
					attackOnCD = true;
					StartCoroutine(AttackCD());

				}

			}
		}

		if ((player.GetButton("Action1")) && (CameraController.GetComponent<LevelController>().storyActive))
		{
			buttonTimer += Time.deltaTime;

			// Example: pressed at t=10, buttonTimer starts at 10 and grows by frame time, so
			// skipStory is set once the button is held past t=12.
			if (buttonTimer > startTime + 2.0f)
			{
				CameraController.GetComponent<LevelController>().skipStory = true;
			}
		}

		if ((player.GetButtonUp("Action1")) && (CameraController.GetComponent<LevelController>().storyActive))
		{
			// Releasing resets the timer, so the 2 seconds must be held in one press.
			buttonTimer = 0.0f;
		}

		if (player.GetButtonDown("Action2"))
		{
			// Action2 needs both the shared cooldown and its own 5s cooldown free, and it starts
			// both.
			if ((attackOnCD == false) && (attack2OnCD == false) && (hitStunned == false) && (CameraController.GetComponent<LevelController>().isPaused == false))
			{
				shooting2 = true;
				anim.SetTrigger("Attack2");
				attack2UI.GetComponent<SpriteRenderer>().sprite = attack2UI2;
				attackOnCD = true;
				attack2OnCD = true;
				StartCoroutine(AttackCD());
				StartCoroutine(Attack2CD());
			}
		}

		if (player.GetButtonDown("Action3"))
		{
			// The ult needs a full 100 charge, and the charge is emptied as soon as the ult
			// starts.
			if ((attackOnCD == false) && (hitStunned == false) && (CameraController.GetComponent<LevelController>().p1UltCharge >= 100) && (CameraController.GetComponent<LevelController>().isPaused == false))
			{
				StartCoroutine(Ult());
				CameraController.GetComponent<LevelController>().p1UltCharge = 0;
				anim.SetTrigger("Ult");

				attackOnCD = true;
				StartCoroutine(AttackCD());
			}
		}

		//makes character jump
		if ((player.GetButtonDown("Jump")) && (grounded == true) && (CameraController.GetComponent<LevelController>().isPaused == false) && (hitStunned == false) && (trapped == false))
		{
			// Set here in Update and consumed in PlayerMove on the next physics step, so a press
			// between fixed steps is not lost.
			jump = true;
		}

		//pause recognizes when the joystick presses start to pause or unpause the game
		if (player.GetButtonDown("Start"))
		{
			CameraController.GetComponent<LevelController>().PauseUnPause();
		}

		//gets horizontal move input, value between -1 to 1
		h = player.GetAxis("Move Horizontal");
	}

	void FixedUpdate()
	{
		//check for hitstun and trap bools so script doesn't try to continue moving player
		if ((hitStunned == false) && (trapped == false))
		{
			PlayerMove();
		}

		// Extra gravity is added even during hit stun or a trap. With fallMultiplier 2.5 a falling
		// player gets 1.5 extra gravity, 2.5x in all.
		if (rb2d.velocity.y < 0)
		{
			rb2d.velocity += (Vector2.up * Physics2D.gravity.y * (fallMultiplier - 1) * Time.deltaTime);
		}
		else if ((rb2d.velocity.y > 0) && (!player.GetButton("Jump")))
		{
			rb2d.velocity += (Vector2.up * Physics2D.gravity.y * (lowJumpMultiplier - 1) * Time.deltaTime);
		}
	}

	void PlayerMove()
	{
		//sets speed based off h value for animation, clears when 0
		anim.SetFloat("Speed", Mathf.Abs(h));

		//Add a force in the move direction and magnitude while the magnitude is still under the max
		if (h * rb2d.velocity.x < maxSpeed)
			rb2d.AddForce(Vector2.right * h * moveForce);

		//Norm the velocity and apply the max speed as the magnitude
		if (Mathf.Abs(rb2d.velocity.x) > maxSpeed)
			rb2d.velocity = new Vector2(Mathf.Sign(rb2d.velocity.x) * maxSpeed, rb2d.velocity.y);

		//checks move dir and flips player accordingly
		if ((h > 0) && (facingRight == false))
		{
			// Turning is blocked while a spell is winding up, so the facing and shootRight stay as
			// they were when the cast began.
			if ((shooting == false) && (shooting2 == false))
			{
				shootRight = true;
				Flip();
			}
		}

		else if ((h < 0) && (facingRight == true) && (shooting == false) && (shooting2 == false))
		{
			shootRight = false;
			Flip();
		}

		//character stops moving on its own after not pressing keys
		if ((h == 0) && (grounded == true) && (onIce == false))
		{
			rb2d.velocity = new Vector2(0, rb2d.velocity.y);
		}

		//jump
		if (jump == true)
		{
			anim.SetTrigger("Jump");
			// This replaces the whole velocity, so horizontal speed is zeroed on the jump step.
			rb2d.velocity = Vector2.up * jumpForce;

			//Finished jumping for this cycle
			jump = false;
		}
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		//checks if on ice ground, makes character not immediately stop
		if (col.gameObject.tag == "IceGround")
		{
			onIce = true;
		}

		//checks if in bone jail, makes character unable to move, also stops running animation
		if (col.gameObject.tag == "BoneJail")
		{
			anim.SetFloat("Speed", 0);
			trapped = true;
		}

		//checks if being attacked, reduces hp and sets player into hitstun
		if ((col.gameObject.tag == "EnemyAttack1") && (justHit == false))
		{
			justHit = true;
			hitStunned = true;
			anim.SetTrigger("Hit");
			CameraController.GetComponent<LevelController>().player1HP -= 5;
			StartCoroutine(HitStunOver());

			// At equal x both checks pass and both knockback coroutines start.
			if (transform.position.x >= col.gameObject.transform.position.x)
			{
				StartCoroutine(KnockBackRight());
			}
			if (transform.position.x <= col.gameObject.transform.position.x)
			{
				StartCoroutine(KnockBackLeft());
			}

		}

		//checks if being attacked, reduces hp and sets player into hitstun
		if ((col.gameObject.tag == "EnemyAttack2") && (justHit == false))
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

		//checks if gob is killed by player and dropping bomb, not sure if traps count
		//either way player takes full damage
		if ((col.gameObject.tag == "GobBombExplode") && (justHit == false))
		{
			justHit = true;
			hitStunned = true;
			anim.SetTrigger("Hit");
			CameraController.GetComponent<LevelController>().player1HP -= 20;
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

		//checks if picking up ult pot, adds to ult meter
		if ((col.gameObject.tag == "SmallUltPot") && (itemPickup == false))
		{
			itemPickup = true;
			audioController.GetComponent<AudioController>().PlayPotion();
			CameraController.GetComponent<LevelController>().p1UltCharge += 10;
			StartCoroutine(ItemPickupOver());
		}

		if ((col.gameObject.tag == "LargeUltPot") && (itemPickup == false))
		{
			itemPickup = true;
			anim.SetTrigger("PickUp");
			audioController.GetComponent<AudioController>().PlayPotion();
			CameraController.GetComponent<LevelController>().p1UltCharge = 100;
			StartCoroutine(ItemPickupOver());
		}

		if ((col.gameObject.tag == "LargeHealthPot") && (itemPickup == false))
		{
			itemPickup = true;
			anim.SetTrigger("PickUp");
			healEffect.SetActive(true);
			audioController.GetComponent<AudioController>().PlayPotion();
			// A large health pot sets HP straight to 80.
			CameraController.GetComponent<LevelController>().player1HP = 80;
			StartCoroutine(ItemPickupOver());
		}

		if ((col.gameObject.tag == "SmallHealthPot") && (itemPickup == false))
		{
			itemPickup = true;
			anim.SetTrigger("PickUp");
			healEffect.SetActive(true);
			audioController.GetComponent<AudioController>().PlayPotion();
			CameraController.GetComponent<LevelController>().player1HP += 20;
			// Clamps to 80. Example: 70 + 20 = 90 becomes 80.
			if (CameraController.GetComponent<LevelController>().player1HP > 80)
			{
				CameraController.GetComponent<LevelController>().player1HP = 80;
			}
			StartCoroutine(ItemPickupOver());
		}

		//checks if coordinates are in a respawn zone
		if (col.gameObject.tag == "Respawn")
		{
			audioController.GetComponent<AudioController>().FallHole();
			CameraController.GetComponent<LevelController>().player1HP -= 10;
			transform.position = respawn.position;
			anim.SetTrigger("Hit");
		}

		//checks if player fell into spikes then damages player, provides small knockback
		if ((col.gameObject.tag == "Spikes") && (justHit == false))
		{
			anim.SetTrigger("Hit");
			audioController.GetComponent<AudioController>().Spikes();
			CameraController.GetComponent<LevelController>().player1HP -= 5;
			if (transform.position.y >= col.gameObject.transform.position.y)
			{
				rb2d.AddForce(Vector2.up * 1800f);
			}

			if (transform.position.y <= col.gameObject.transform.position.y)
			{
				rb2d.AddForce(Vector2.down * 1400f);
				rb2d.AddForce(Vector2.right * 300f);
			}
		}

		// Like the other hits, but the knockback force is applied at once instead of after a
		// delay.
		if ((col.gameObject.tag == "EneKB") && (justHit == false))
		{
			justHit = true;
			hitStunned = true;
			anim.SetTrigger("Hit");
			CameraController.GetComponent<LevelController>().player1HP -= 10;
			StartCoroutine(HitStunOver());

			if (transform.position.x >= col.gameObject.transform.position.x)
			{
				rb2d.AddForce(Vector2.right * 750f);
				rb2d.AddForce(Vector2.up * 400f);
			}
			if (transform.position.x <= col.gameObject.transform.position.x)
			{
				rb2d.AddForce(Vector2.left * 750f);
				rb2d.AddForce(Vector2.up * 400f);
			}
		}

		//checks coordinates for text and knight boss fight then disables movement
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

	//checks if leaving ice ground or bone jail
	void OnTriggerExit2D(Collider2D col)
	{
		if (col.gameObject.tag == "IceGround")
		{
			onIce = false;
		}

		//checks if out of bone jail
		if (col.gameObject.tag == "BoneJail")
		{
			trapped = false;
		}
	}

	/// <summary>
	/// itemPickup clears after 0.5s. The heal effect stays on for a full 1s.
	/// </summary>
	IEnumerator ItemPickupOver()
	{
		//time item is still in animation on player
		yield return new WaitForSeconds(0.5f);
		itemPickup = false;

		yield return new WaitForSeconds(0.5f);
		healEffect.SetActive(false);
	}

	void Flip()
	{
		//switch direction facing
		facingRight = !facingRight;

		Vector3 theScale = transform.localScale;
		theScale.x *= -1;
		transform.localScale = theScale;
	}

	/// <summary>
	/// Shared lockout for every attack.
	/// </summary>
	IEnumerator AttackCD()
	{
		//time you can't control character
		yield return new WaitForSeconds(0.8f);

		attackOnCD = false;
	}

	IEnumerator ArcaneATKSpawn()
	{
		yield return new WaitForSeconds(0.15f);

		// If the player was hit during the 0.15s wind-up, no spell spawns, but the cooldown still
		// runs.
		if (hitStunned == false)
		{
			//play sound
			audioController.GetComponent<AudioController>().SorcSpell1();

			//spell object spawns when attack makes contact, then the spell goes straight
			Instantiate(arcaneAttack, arcaneATKSP.position, arcaneATKSP.rotation);
		}
	}

	/// <summary>
	/// The number sprites count 5 to 1 over the cooldown. Timeline: ice at 0.5s, "4" at 1s, then
	/// one step per second, ready at 5s.
	/// </summary>
	IEnumerator Attack2CD()
	{
		//Visual changes
		attack2CDNum.GetComponent<SpriteRenderer>().sprite = CDNum5;

		yield return new WaitForSeconds(0.5f);

		//Play Sound
		audioController.GetComponent<AudioController>().IceSpell();

		//spell object spawns when attack makes contact, then the spell goes straight
		Instantiate(icePre, iceSpawn.position, iceSpawn.rotation);
		shooting2 = false;

		yield return new WaitForSeconds(0.5f);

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

	IEnumerator BoltSpawn()
	{
		yield return new WaitForSeconds(0.12f);

		// Cleared before the hit check, so turning is allowed again even when the bolt is
		// cancelled.
		shooting = false;

		if (hitStunned == false)
		{
			//Play sound
			audioController.GetComponent<AudioController>().SorcSpell1();
			//spell object spawns when attack makes contact, then the spell goes straight

			if (shootRight == true)
			{
				Instantiate(boltPre, boltSpawn.position, boltSpawn.rotation);
			}

			else
			{
				Instantiate(boltPre2, boltSpawn.position, boltSpawn.rotation);
			}
		}
	}

	IEnumerator Ult()
	{
		// Vector2 copies the positions now, so every pillar appears where its fire point was at
		// cast time, even if those transforms move later.
		Vector2 newFire1 = new Vector2(fire1.position.x, fire1.position.y);
		Vector2 newFire2 = new Vector2(fire2.position.x, fire2.position.y);
		Vector2 newFire3 = new Vector2(fire3.position.x, fire3.position.y);
		Vector2 newFire4 = new Vector2(fire4.position.x, fire4.position.y);
		Vector2 newFire5 = new Vector2(fire5.position.x, fire5.position.y);
		Vector2 newFire6 = new Vector2(fire6.position.x, fire6.position.y);

		// Pillars come in pairs at 0.3s, 0.8s and 1.5s. Hit stun does not cancel them.
		yield return new WaitForSeconds(0.3f);

		//play sound
		audioController.GetComponent<AudioController>().FirePillar();

		//spawns 2 fire attacks, starting at player and middle of screen
		Instantiate(fire1Pre, newFire1, fire1.rotation);
		Instantiate(fire1Pre, newFire2, fire2.rotation);

		yield return new WaitForSeconds(0.5f);

		//play sound
		audioController.GetComponent<AudioController>().FirePillar();

		//spawns 2 more fire attacks further out
		Instantiate(fire1Pre, newFire3, fire3.rotation);
		Instantiate(fire1Pre, newFire4, fire4.rotation);

		yield return new WaitForSeconds(0.7f);

		//play sound
		audioController.GetComponent<AudioController>().FirePillar();

		//spawns final 2, moving further
		Instantiate(fire1Pre, newFire5, fire5.rotation);
		Instantiate(fire1Pre, newFire6, fire6.rotation);
	}

	IEnumerator HitStunOver()
	{
		//Layer hard to find so just use number
		audioController.GetComponent<AudioController>().PlayerHit2();
		// The player and its ground check move to layer 28 together for the whole flicker and
		// return to 8 at the end.
		gameObject.layer = 28;
		groundCheckGO.layer = 28;

		//time player will flicker after being hit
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

		// After death has started, hit stun must stay set, so it is left alone here.
		if (deathStarted == false)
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
		if (deathStarted == false)
		{
			justHit = false;
		}
		gameObject.layer = 8;
		groundCheckGO.layer = 8;
	}

	IEnumerator KnockBackRight()
	{
		//pushes player to the right of enemy
		yield return new WaitForSeconds(0.1f);

		// The push is skipped if the player was jailed during the 0.1s delay.
		if (trapped == false)
		{
			rb2d.velocity = Vector2.zero;
			rb2d.AddForce(Vector2.right * 450f);
			rb2d.AddForce(Vector2.up * 200f);
		}
	}

	IEnumerator KnockBackLeft()
	{
		//pushes player to the left of enemy
		yield return new WaitForSeconds(0.1f);

		if (trapped == false)
		{
			rb2d.velocity = Vector2.zero;
			rb2d.AddForce(Vector2.left * 450f);
			rb2d.AddForce(Vector2.up * 200f);
		}
	}

	/// <summary>
	/// Fires only when no camera renders the sprite. CheckOnScreen allows a grace period before
	/// killing.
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
		yield return new WaitForSeconds(0.75f);

		//if still not visible after the delay, player is off screen therefor dies
		if (onScreen == false)
		{
			CameraController.GetComponent<LevelController>().player1HP = 0;
		}
	}

	IEnumerator Death()
	{
		audioController.GetComponent<AudioController>().PlayerDeath();

		// The death animation plays for 2s before the level controller is told and the object is
		// destroyed.
		yield return new WaitForSeconds(2f);

		CameraController.GetComponent<LevelController>().player1Dead = true;

		Destroy(gameObject);
	}

}
