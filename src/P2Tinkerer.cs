/*Player Two Script
 *Tinkerer
 * 
 */ 
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Rewired;
public class P2Tinkerer : MonoBehaviour{

	public GameObject CameraController;
	public GameObject audioController;
	/// <summary>
	/// Extra gravity in FixedUpdate is gravity.y * (fallMultiplier - 1) per second, so falling
	/// accelerates at fallMultiplier times gravity: with gravity.y = -9.81 and 2.5, the added part
	/// is -14.715 and the total is -24.525.
	/// </summary>
	public float fallMultiplier = 2.5f;
	public float lowJumpMultiplier = 2.5f;
	/// <summary>
	/// moveForce is applied every physics step while below maxSpeed, and PlayerMove clamps
	/// horizontal speed to maxSpeed in either direction.
	/// </summary>
	public float moveForce = 365f;
	public float maxSpeed = 5f;
	public float jumpForce = 1f;
	/// <summary>
	/// Picks which Rewired player's input this character reads in Awake.
	/// </summary>
	public int playerId = 1;
	[HideInInspector]public bool facingRight = true;
	
	private Rigidbody2D rb2d;
	private float h;
	private bool onIce;
	private bool trapped;

	/// <summary>
	/// Shown by Attack2CD as a 5-to-1 countdown, one second per sprite, while Action2 is locked.
	/// </summary>
	public Sprite CDNum1;
	public Sprite CDNum2;
	public Sprite CDNum3;
	public Sprite CDNum4;
	public Sprite CDNum5;
	public Sprite attack2UI1;
	public Sprite attack2UI2;

	public GameObject attack2UI;
	public GameObject attack2CDNum;
	public bool landed;

	public Transform firePoint;
	public Transform bullet1;
	public Transform bullet2;
	public Transform bullet3;
	public Transform bullet4;
	public Transform bullet5;
	public Transform bullet6;

	public Transform shellSpawn;
	public Transform shell1;
	public Transform shell2;
	/// <summary>
	/// attackOnCD is shared by both attacks: Action2 also sets it, so either attack locks Action1
	/// and Action2 for one second.
	/// </summary>
	private bool attackOnCD;
	private bool attack2OnCD;
	private bool justUlted;
	private bool itemPickup;
	public Transform respawn;
	public GameObject gunBlast;
	private bool isShooting;
	/// <summary>
	/// isShooting and throwing stay true until Blast or BombSpawn spawns its projectile, and
	/// PlayerMove refuses to turn around meanwhile so shootRight matches the facing the attack
	/// started with.
	/// </summary>
	private bool throwing;

	public Transform bombSpawn;
	public Transform bombPre;
	public Transform bombPre2;
	public Transform turretPre;

	/// <summary>
	/// Chooses between the right-facing and left-facing prefab variants of bullets, shells and
	/// bombs.
	/// </summary>
	private bool shootRight;

	public Transform groundCheck;
	public GameObject groundCheckGO;
	public LayerMask groundLayer;
	/// <summary>
	/// hitStunned blocks movement, jumping and attacks; justHit blocks further damage from gated
	/// triggers. HitStunOver clears them at different times.
	/// </summary>
	private bool hitStunned;
	private bool justHit;
	private bool grounded;



	private Rewired.Player player;
	private Animator anim;
	[HideInInspector]public bool jump = false;
	/// <summary>
	/// Used only while a story is active: holding Action1 accumulates time toward skipping it.
	/// </summary>
	private float buttonTimer;
	private float startTime;
	public GameObject healEffect;
	private bool deathStarted;
/// <summary>
/// Cleared by OnBecameInvisible and checked by CheckOnScreen after a delay.
/// </summary>
private bool onScreen;

	void Awake() {
		
		player = ReInput.players.GetPlayer(playerId);
		anim = GetComponent<Animator>();
		rb2d = GetComponent<Rigidbody2D> ();
// Starts the Action2 icon in its ready state; Attack2CD swaps it back here when the cooldown ends.
attack2UI.GetComponent<SpriteRenderer>().sprite = attack2UI1;
	}

	void Start(){
		shootRight = true;
	}
	void OnDrawGizmos(){
		Gizmos.color = new Color (0, 1, 0, 0.5f);
		// Editor-only marker drawn just below the pivot, near the bottom edge of the ground-check
		// area used in Update.
		Gizmos.DrawCube (new Vector2 (transform.position.x, transform.position.y-0.25f), new Vector2 (0.8f, 0.01f));
	}

	void Update(){
		//DEATH
		if (CameraController.GetComponent<LevelController> ().player2HP <= 0 && !deathStarted) {
			deathStarted = true;
			anim.SetTrigger ("Dead");
			hitStunned = true;
			justHit = true;
			StartCoroutine (Death ());
		}
		// Ground test box runs from x-0.4 to x+0.43 and from y+0.065 down to y-0.1 around the
		// pivot. Any groundLayer collider overlapping it counts as grounded.
		grounded = Physics2D.OverlapArea (new Vector2(transform.position.x-0.4f, transform.position.y+0.065f), new Vector2(transform.position.x+0.43f, transform.position.y-0.1f), groundLayer);
		if (grounded) {
			anim.SetBool ("Grounded", true);
		} else {
			anim.SetBool ("Grounded", false);
		} 

		//ATTACKS and ULTS
		if (player.GetButtonDown ("Action1") ) {
			if(CameraController.GetComponent<LevelController>().storyActive){
				// startTime and buttonTimer start equal, so buttonTimer - startTime is the hold
				// time.
				startTime = Time.time;
				buttonTimer = startTime;
			}
			// An Action1 press also starts a shot whenever the cooldown, stun and pause checks
			// pass, even during a story.
			if (!attackOnCD && !hitStunned && !CameraController.GetComponent<LevelController> ().isPaused) {
				StartCoroutine (Blast ());
				isShooting = true;
				anim.SetTrigger ("Attack");
				attackOnCD = true;
				StartCoroutine (AttackCD ());
			}
		}
		if (player.GetButton ("Action1")) {
			if(CameraController.GetComponent<LevelController>().storyActive){
				buttonTimer = buttonTimer + Time.deltaTime;
				// Holding past two seconds requests a skip: at 2.1 s held, buttonTimer = startTime
				// + 2.1, which exceeds startTime + 2.
				if(buttonTimer > startTime + 2){
					CameraController.GetComponent<LevelController> ().skipStory = true;
				}
			}
		}
		if (player.GetButtonUp ("Action1")) {
			if(CameraController.GetComponent<LevelController>().storyActive){
				// Resets on release. The next press reloads both values, so holds do not add up
				// across presses.
				buttonTimer = 0;
			}
		}

		if (player.GetButtonDown ("Action2")) {
			// Needs both the shared one-second lock and the five-second Action2 lock to be free.
			if(!attackOnCD && !attack2OnCD && !hitStunned && !CameraController.GetComponent<LevelController> ().isPaused){
				attack2UI.GetComponent<SpriteRenderer>().sprite = attack2UI2;
				anim.SetTrigger ("Attack2");
				throwing = true;
				StartCoroutine (BombSpawn ());
				attackOnCD = true;
				attack2OnCD = true;
				StartCoroutine (AttackCD ());
				StartCoroutine(Attack2CD());
			}
		}

		if (player.GetButtonDown ("Action3")) {
			// Charge is spent in full before the turret spawns, so one press uses all 100.
			if (CameraController.GetComponent<LevelController> ().p2UltCharge >= 100 &&  !CameraController.GetComponent<LevelController> ().isPaused) {
				CameraController.GetComponent<LevelController> ().p2UltCharge = 0;
				SpawnTurret ();
			}
		}

		//MOVEMENT
		if (player.GetButtonDown ("Jump") && grounded && !CameraController.GetComponent <LevelController>().isPaused && !hitStunned && !trapped) {
			jump = true;


		}

		// Raw axis value read every frame and used by the next FixedUpdate.
		h = player.GetAxisRaw ("Move Horizontal");

		//MORE PAUSE
		if (player.GetButtonDown ("Start")) {
			CameraController.GetComponent<LevelController> ().PauseUnPause ();
		}
	
		}
	void FixedUpdate(){
		// Movement input is ignored while stunned or trapped, but the gravity tweaks below still
		// run.
		if (!hitStunned && !trapped) {
			PlayerMove();
		}
		// Falling gets extra gravity. Rising while Jump is not held gets lowJumpMultiplier
		// gravity, so a short tap gives a lower jump. In FixedUpdate, Time.deltaTime returns the
		// fixed step.
		if (rb2d.velocity.y < 0) {
			rb2d.velocity += Vector2.up * Physics2D.gravity.y * (fallMultiplier - 1) * Time.deltaTime;
		} else if (rb2d.velocity.y > 0 && !player.GetButton("Jump")) {
			rb2d.velocity += Vector2.up * Physics2D.gravity.y * (lowJumpMultiplier - 1) * Time.deltaTime;
		}	
	}

	//Move function
	void PlayerMove(){

		anim.SetFloat ("Speed", Mathf.Abs (h));
		
		// Adds force only while speed along the input direction is under maxSpeed: h=1 and vx=5
		// gives 5, not below 5, so no force. h=-1 and vx=5 gives -5, so force pushes left.
		if (h * rb2d.velocity.x < maxSpeed) {
			rb2d.AddForce (Vector2.right * h * moveForce);
			
		}
		
		// Hard clamp, because force added on the last step can overshoot maxSpeed.
		if (Mathf.Abs (rb2d.velocity.x) > maxSpeed){
			rb2d.velocity = new Vector2(Mathf.Sign(rb2d.velocity.x) * maxSpeed, rb2d.velocity.y);
		}
		
		if (h > 0 && !facingRight){
			if(!throwing  && !isShooting){
				shootRight = true;
				Flip();
				// LevelController is told the current facing through tinkFlipped on every turn.
				CameraController.GetComponent <LevelController> ().tinkFlipped = false;
			}
		} 
		else if(h < 0 && facingRight && !throwing && !isShooting){
			shootRight = false;
			CameraController.GetComponent <LevelController> ().tinkFlipped = true;
			Flip ();
		}
		//stop sliding unless on ice
		if (h == 0 && grounded && !onIce) {
			rb2d.velocity = new Vector2(0, rb2d.velocity.y);
		} 
		if (jump) {
			
			anim.SetTrigger ("Jump");
			// Replaces the whole velocity, so horizontal speed is zero for that step and the jump
			// height depends only on jumpForce.
			rb2d.velocity = Vector2.up * jumpForce;
			jump = false;


		}
	}
	/// <summary>
	/// Mirrors the whole transform by negating its x scale, which also mirrors children placed
	/// under it.
	/// </summary>
	void Flip (){
		facingRight = !facingRight;
		Vector3 theScale = transform.localScale;
		theScale.x *= -1;
		transform.localScale = theScale;
		
	}
	void SpawnTurret(){
		Instantiate(turretPre, bombSpawn.position, bombSpawn.rotation);
	}
	IEnumerator BombSpawn(){
		// The bomb appears 0.5 s after the press. throwing clears even when stunned, but the bomb
		// is only spawned if not stunned at that moment.
		yield return new WaitForSeconds (0.5f);
		throwing = false;
		if (!hitStunned) {
			audioController.GetComponent <AudioController>().BombToss ();
			if (shootRight) {
				Instantiate (bombPre, bombSpawn.position, bombSpawn.rotation);
			} else {
				Instantiate (bombPre2, bombSpawn.position, bombSpawn.rotation);
			}
		}
	}
	IEnumerator Blast(){
		// Three pellets spawn 0.15 s after the press, then a shell casing 0.35 s later. A stun
		// before the first spawn cancels both.
		yield return new WaitForSeconds (0.15f);
		isShooting = false;
		if (!hitStunned) {
			audioController.GetComponent <AudioController>().ShotGun1 ();
			if (shootRight) {
				Instantiate (bullet1, firePoint.position, firePoint.rotation);
				Instantiate (bullet2, firePoint.position, firePoint.rotation);
				Instantiate (bullet3, firePoint.position, firePoint.rotation);
			} else {
				Instantiate (bullet4, firePoint.position, firePoint.rotation);
				Instantiate (bullet5, firePoint.position, firePoint.rotation);
				Instantiate (bullet6, firePoint.position, firePoint.rotation);
			}
			yield return new WaitForSeconds (0.35f);
			audioController.GetComponent <AudioController>().ShotGun2 ();
			if (shootRight) {
				Instantiate (shell1, shellSpawn.position, shellSpawn.rotation);
			} else {
				Instantiate (shell2, shellSpawn.position, shellSpawn.rotation);
			}
		}
	}
	/// <summary>
	/// Clears the shared one-second lock set by both attacks.
	/// </summary>
	IEnumerator AttackCD(){
		yield return new WaitForSeconds (1.0f);
		attackOnCD = false;

	}
	/// <summary>
	/// Five one-second steps show CDNum5 down to CDNum1. Then the number is cleared, the ready icon
	/// restored and Action2 unlocked five seconds after the press.
	/// </summary>
	IEnumerator Attack2CD(){
		attack2CDNum.GetComponent<SpriteRenderer>().sprite = CDNum5;
		yield return new WaitForSeconds (1.0f);
		attack2CDNum.GetComponent<SpriteRenderer>().sprite = CDNum4;
		yield return new WaitForSeconds (1.0f);
		attack2CDNum.GetComponent<SpriteRenderer>().sprite = CDNum3;
		yield return new WaitForSeconds (1.0f);
		attack2CDNum.GetComponent<SpriteRenderer>().sprite = CDNum2;
		yield return new WaitForSeconds (1.0f);
		attack2CDNum.GetComponent<SpriteRenderer>().sprite = CDNum1;
		yield return new WaitForSeconds (1.0f);
		attack2CDNum.GetComponent<SpriteRenderer>().sprite = null;
		attack2UI.GetComponent<SpriteRenderer>().sprite = attack2UI1;
		attack2OnCD = false;
	}

	// collisions with enemies etc
	void OnTriggerEnter2D(Collider2D col){

		// Each tag below is tested independently, so one collider is matched by at most the one
		// branch for its tag.
		if(col.gameObject.tag == "IceGround")
		{
			onIce = true;
		}
		if (col.gameObject.tag == "BoneJail") {
			anim.SetFloat ("Speed", 0);
			trapped = true;
		}
		// justHit gates damage until HitStunOver clears it. The knockback direction comes from
		// comparing x positions with the hitting object.
		if (col.gameObject.tag == "EnemyAttack1" && !justHit) {
			justHit = true;
			hitStunned = true;
			anim.SetTrigger ("Hit");
			CameraController.GetComponent<LevelController> ().player2HP -= 5;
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
			CameraController.GetComponent <LevelController>().player2HP -= 10;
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
			CameraController.GetComponent <LevelController>().player2HP -= 10;
			StartCoroutine (HitStunOver ());
			if (transform.position.x >= col.gameObject.transform.position.x) {
				StartCoroutine (KnockBackRight ());
			} 
			if (transform.position.x <= col.gameObject.transform.position.x) {
				StartCoroutine (KnockBackLeft ());
			}
		}
		// itemPickup lets through one pickup per 0.5 s, cleared by ItemPickupOver.
		if (col.gameObject.tag == "SmallUltPot" &&  !itemPickup) {
			itemPickup = true;
			anim.SetTrigger ("PickUp");
			CameraController.GetComponent <LevelController>().p2UltCharge += 10.0f;
			audioController.GetComponent<AudioController>().PlayPotion ();
			StartCoroutine (ItemPickupOver ());
		}
		if (col.gameObject.tag == "LargeUltPot" &&  !itemPickup) {
			itemPickup = true;
			anim.SetTrigger ("PickUp");
			CameraController.GetComponent <LevelController>().p2UltCharge = 100.0f;
			audioController.GetComponent<AudioController>().PlayPotion ();
			StartCoroutine (ItemPickupOver ());
		}
		if (col.gameObject.tag == "LargeHealthPot" && !itemPickup) {
			itemPickup = true;
			anim.SetTrigger ("PickUp");
			healEffect.SetActive (true);
			// A large potion sets HP straight to 80, the same ceiling the small potion clamps to.
			CameraController.GetComponent <LevelController>().player2HP = 80;
			audioController.GetComponent<AudioController>().PlayPotion ();
			StartCoroutine (ItemPickupOver ());
		}
		if (col.gameObject.tag == "SmallHealthPot" && !itemPickup) {
			itemPickup = true;
			anim.SetTrigger ("PickUp");
			healEffect.SetActive (true);
			audioController.GetComponent<AudioController>().PlayPotion ();
			CameraController.GetComponent <LevelController>().player2HP += 20;
			// Clamp after adding: at HP 70 the potion gives 90, which is cut back to 80.
			if (CameraController.GetComponent <LevelController>().player2HP > 80) {
				CameraController.GetComponent <LevelController>().player2HP = 80;
			}
			StartCoroutine (ItemPickupOver ());
		}
		// Spikes do damage and a push but do not set justHit or start HitStunOver, so no stun or
		// invulnerability follows.
		if (col.gameObject.tag == "Spikes" && !justHit) {
			
			anim.SetTrigger ("Hit");
			audioController.GetComponent<AudioController>().Spikes ();
CameraController.GetComponent <LevelController>().player2HP -= 5;
			// Above the spikes the push is upward; below them it is downward and to the right.
			if (transform.position.y >= col.gameObject.transform.position.y) {
				rb2d.AddForce (Vector2.up * 1800);
			}
			if (transform.position.y <= col.gameObject.transform.position.y) {
				rb2d.AddForce (Vector2.down * 1400);
				rb2d.AddForce(Vector2.right * 300);
			}
		}
		// Falling into a hole costs 10 HP and teleports to the respawn point, without any justHit
		// check.
		if (col.gameObject.tag == "Respawn") {

			audioController.GetComponent<AudioController>().FallHole ();
CameraController.GetComponent <LevelController>().player2HP -= 10;
			transform.position = respawn.position;
				anim.SetTrigger ("Hit");
		}

		// Unlike EnemyAttack hits, this knockback is applied at once and on top of current
		// velocity, with larger forces.
		if (col.gameObject.tag == "EneKB" && !justHit) {
			justHit = true;
			hitStunned = true;
			anim.SetTrigger ("Hit");
CameraController.GetComponent <LevelController>().player2HP -= 10;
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
		// STOP and GO toggle hitStunned directly, freezing and releasing movement and attacks
		// without damage.
		if (col.gameObject.tag == "STOP") {
			hitStunned = true;
			anim.SetFloat ("Speed", 0);
			
		}
		if (col.gameObject.tag == "GO") {
			hitStunned = false;
		}

	}
	void OnTriggerExit2D(Collider2D col){

		// Leaving the tagged area undoes the flags set in OnTriggerEnter2D.
		if(col.gameObject.tag == "IceGround")
		{
			onIce = false;
		}
		if (col.gameObject.tag == "BoneJail") {
			trapped = false;
		}
	}
	/// <summary>
	/// Pickups unlock after 0.5 s and the heal effect turns off after 1 s.
	/// </summary>
	IEnumerator ItemPickupOver(){
		yield return new WaitForSeconds (0.5f);
		itemPickup = false;
		yield return new WaitForSeconds (0.5f);
		healEffect.SetActive(false);
	}
	IEnumerator HitStunOver(){
		audioController.GetComponent<AudioController>().PlayerHit2 ();
		// The body and its ground-check object move to layer 28 for the whole stun and go back to
		// layer 8 at the end.
		gameObject.layer = 28;
		groundCheckGO.layer = 28;
		yield return new WaitForSeconds (0.2f);
		GetComponent<SpriteRenderer> ().material.color = new Color (1,1,1, 0.5f);
		yield return new WaitForSeconds (0.1f);
		GetComponent<SpriteRenderer> ().material.color = new Color (1,1,1, 1);
		yield return new WaitForSeconds (0.1f);
		GetComponent<SpriteRenderer> ().material.color = new Color (1,1,1, 0.5f);
		yield return new WaitForSeconds (0.1f);
		GetComponent<SpriteRenderer> ().material.color = new Color (1,1,1, 1);
		yield return new WaitForSeconds (0.1f);
		GetComponent<SpriteRenderer> ().material.color = new Color (1,1,1, 0.5f);
		yield return new WaitForSeconds (0.1f);
		GetComponent<SpriteRenderer> ().material.color = new Color (1,1,1,1);
		// Control returns 0.7 s after the hit (0.2 s plus five 0.1 s steps) unless death has
		// begun.
		if (!deathStarted) {
			hitStunned = false;
		}
		yield return new WaitForSeconds (0.1f);
		GetComponent<SpriteRenderer> ().material.color = new Color (1,1,1, 0.5f);
		yield return new WaitForSeconds (0.1f);
		GetComponent<SpriteRenderer> ().material.color = new Color (1,1,1, 1);
		yield return new WaitForSeconds (0.1f);
		GetComponent<SpriteRenderer> ().material.color = new Color (1,1,1, 0.5f);
		yield return new WaitForSeconds (0.1f);
		GetComponent<SpriteRenderer> ().material.color = new Color (1,1,1,1);
		yield return new WaitForSeconds (0.1f);
		GetComponent<SpriteRenderer> ().material.color = new Color (1,1,1, 0.5f);
		yield return new WaitForSeconds (0.1f);
		GetComponent<SpriteRenderer> ().material.color = new Color (1,1,1, 1);
		yield return new WaitForSeconds (0.1f);
		GetComponent<SpriteRenderer> ().material.color = new Color (1,1,1, 0.5f);
		yield return new WaitForSeconds (0.1f);
		GetComponent<SpriteRenderer> ().material.color = new Color (1,1,1,1);
		yield return new WaitForSeconds (0.1f);
		GetComponent<SpriteRenderer> ().material.color = new Color (1,1,1, 0.5f);
		yield return new WaitForSeconds (0.1f);
		GetComponent<SpriteRenderer> ().material.color = new Color (1,1,1, 1);
		yield return new WaitForSeconds (0.1f);
		GetComponent<SpriteRenderer> ().material.color = new Color (1,1,1, 0.5f);
		yield return new WaitForSeconds (0.1f);
		GetComponent<SpriteRenderer> ().material.color = new Color (1,1,1, 1);
		// Damage is accepted again 1.9 s after the hit, 1.2 s after control returns, while the
		// sprite keeps flashing half-transparent.
		if (!deathStarted) {
			justHit = false;
		}
		gameObject.layer = 8;
		groundCheckGO.layer = 8;
	}
	IEnumerator KnockBackRight(){
		// After 0.1 s the velocity is zeroed so earlier motion does not change the push of 450
		// sideways and 200 up. The push is skipped while trapped.
		yield return new WaitForSeconds (0.1f);
		if (!trapped) {
			rb2d.velocity = Vector2.zero;
			rb2d.AddForce (Vector2.right * 450);
			rb2d.AddForce (Vector2.up * 200);
		}
	}
	IEnumerator KnockBackLeft(){
		yield return new WaitForSeconds (0.1f);
		if (!trapped) {
			rb2d.velocity = Vector2.zero;
			rb2d.AddForce (Vector2.left * 450);
			rb2d.AddForce (Vector2.up * 200);
		}
	}
	void OnBecameInvisible(){
		onScreen = false;
		// Started by name so OnBecameVisible can stop it by the same name.
		StartCoroutine ("CheckOnScreen");
	}
	void OnBecameVisible(){
		onScreen = true;
		StopCoroutine ("CheckOnScreen");
	}
	IEnumerator CheckOnScreen(){
		yield return new WaitForSeconds (0.75f);
		// Staying off screen for 0.75 s sets HP to 0, and Update then starts the death sequence.
		if (!onScreen) {
			CameraController.GetComponent <LevelController> ().player2HP = 0;
		}
	}
	/// <summary>
	/// Public hook that plays the landing sound through AudioController.
	/// </summary>
	public void LandAudio(){
		audioController.GetComponent<AudioController>().PlayerLand ();
	}
	IEnumerator Death(){
		audioController.GetComponent<AudioController> ().PlayerDeath ();
		// After the death sound and a 2 s wait, LevelController is told player two is dead and
		// this object is destroyed, which also ends its running coroutines.
		yield return new WaitForSeconds (2f);
		CameraController.GetComponent <LevelController> ().player2Dead = true;
		Destroy (gameObject);
	}
}
