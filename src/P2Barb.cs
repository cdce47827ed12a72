/*
 * Runs the second player's character in a 2D Unity level: Update reads Rewired input for the
 * attacks, the ult, jumping, pausing and holding a button to skip a story scene, and FixedUpdate
 * applies gravity shaping and horizontal movement. Health, ult charge, pause and story state live
 * on the LevelController attached to CameraController, and this script reads and writes them
 * directly. Trigger callbacks apply damage, knockback, potion pickups and terrain states.
 * Coroutines time the cooldowns, the hit-stun blink and the death sequence, and clear the gating
 * flags (hitStunned, justHit, attackOnCD, itemPickup) that input and triggers set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Rewired;

public class P2Barb : MonoBehaviour
{
    public GameObject CameraController;
    public GameObject audioController;

    Rigidbody2D rb2d;

    /// <summary>
    /// Extra gravity factor while falling: FixedUpdate adds gravity times (multiplier - 1), so 2.5
    /// gives 2.5 times normal gravity in total.
    /// </summary>
    public float fallMultiplier = 2.5f;
    /// <summary>
    /// Same extra gravity, applied while rising with Jump released, which cuts the jump short.
    /// </summary>
    public float lowJumpMultiplier = 2.5f;

    public float moveForce = 365f;

    public float maxSpeed = 5f;

    /// <summary>
    /// Sets the jump velocity directly rather than adding force.
    /// </summary>
    public float jumpForce = 1f;

    /// <summary>
    /// Horizontal axis read each Update and used by the next FixedUpdate.
    /// </summary>
    float h;

    /// <summary>
    /// Rewired player index; it is read only in Awake, so changing it later has no effect.
    /// </summary>
    public int playerId = 1;

    /// <summary>
    /// Shared lockout for all three attacks, cleared by AttackCD after 0.7 seconds.
    /// </summary>
    bool attackOnCD;

    /// <summary>
    /// Lockout for Action2 alone, cleared by Attack2CD after 5 seconds.
    /// </summary>
    bool attack2OnCD;

    bool justUlted;

    /// <summary>
    /// Blocks a second potion for 0.5 seconds after a pickup.
    /// </summary>
    bool itemPickup;

    /// <summary>
    /// True while inside an IceGround trigger, where releasing input does not stop sliding.
    /// </summary>
    bool onIce;

    /// <summary>
    /// True while inside a BoneJail trigger; blocks movement, jumping and delayed knockback.
    /// </summary>
    bool trapped;

    /// <summary>
    /// Countdown sprites that Attack2CD shows from 5 down to 1, one per second.
    /// </summary>
    public Sprite CDNum1;
    public Sprite CDNum2;
    public Sprite CDNum3;
    public Sprite CDNum4;
    public Sprite CDNum5;
    public GameObject attack2CDNum;

    /// <summary>
    /// attack2UI1 marks Action2 as ready and attack2UI2 marks it as cooling down.
    /// </summary>
    public Sprite attack2UI1;
    public Sprite attack2UI2;
    public GameObject attack2UI;

    /// <summary>
    /// Where the player is moved on touching a Respawn trigger.
    /// </summary>
    public Transform respawn;

    public Transform groundCheck;
    public GameObject groundCheckGO;
    bool grounded = false;
    /// <summary>
    /// Layers that count as ground for the overlap test in Update.
    /// </summary>
    public LayerMask groundLayer;

    private Player player;

    [HideInInspector]
    public bool facingRight = true;

    private Animator anim;

    /// <summary>
    /// Blocks movement, jumping, Action1 and Action2; set by hits, death and STOP triggers.
    /// </summary>
    private bool hitStunned;

    /// <summary>
    /// Invulnerability flag: the tagged hits below need it false, and HitStunOver clears it about
    /// 1.9 seconds after a hit.
    /// </summary>
    private bool justHit;

    /// <summary>
    /// Set in Update on the press and consumed once in FixedUpdate, so a press between physics
    /// steps is still used.
    /// </summary>
    [HideInInspector]
    public bool jump;

    /// <summary>
    /// buttonTimer starts at startTime and grows by frame time while Action1 is held, so
    /// buttonTimer &gt; startTime + 2 means a hold longer than two seconds.
    /// </summary>
    float buttonTimer;
    float startTime;

    /// <summary>
    /// Shown on a health pickup and hidden by ItemPickupOver one second later.
    /// </summary>
    public GameObject healEffect;

    private void Awake()
    {
        // Get the Rewired Player object for this player.
        player = ReInput.players.GetPlayer(playerId);

        //Set up UI
        attack2UI.GetComponent<SpriteRenderer>().sprite = attack2UI1;

        anim = GetComponent<Animator>();

        rb2d = GetComponent<Rigidbody2D>();
    }
    // Use this for initialization
    void Start()
    {
        
    }

    /// <summary>
    /// Latch so the death sequence starts once, even though HP stays at or below zero on later
    /// frames.
    /// </summary>
    bool deathStarted;

    // Update is called once per frame
    void Update()
    {
        if (CameraController.GetComponent<LevelController>().player2HP <= 0 && !deathStarted)
        {
            // hitStunned and justHit are set so that no input or hit is handled during death;
            // HitStunOver checks deathStarted before clearing them.
            deathStarted = true;
            anim.SetTrigger("Dead");
            hitStunned = true;
            justHit = true;
            StartCoroutine(Death());
        }

        //Set up Grounded check
        grounded = Physics2D.OverlapArea(new Vector2(transform.position.x - 0.34f, transform.position.y + 0.065f),   //Top Left
                                    new Vector2(transform.position.x + 0.34f, transform.position.y - 0.1f),     //Bottom right    
                                             groundLayer

             );

        // The overlap box above is 0.68 units wide around the pivot, from 0.065 above it to 0.1
        // below; the result drives the Animator Grounded bool every frame.
        if (grounded == true)
        {
            anim.SetBool("Grounded", true);
        }
        else
        {
            anim.SetBool("Grounded", false);
        }


        // Action1 does double duty: it starts the story-skip timer and fires the basic attack.
        if (player.GetButtonDown("Action1"))
        {
            if (CameraController.GetComponent<LevelController>().storyActive)
            {
                startTime = Time.time;
                buttonTimer = startTime;
            }


            if (!attackOnCD && !hitStunned && !CameraController.GetComponent<LevelController>().isPaused)
            {
                audioController.GetComponent<AudioController>().PlayBarbA1();
                anim.SetTrigger("Attack");
                attackOnCD = true;
                StartCoroutine(AttackCD());
            }
        }

        if (player.GetButton("Action1"))
        {
            if (CameraController.GetComponent<LevelController>().storyActive)
            {
                // GetButton is also true on the press frame, so timing begins at once; with
                // startTime 10, skipStory is set once the total passes 12.
                buttonTimer += Time.deltaTime;

                if (buttonTimer > startTime + 2f)
                {
                    CameraController.GetComponent<LevelController>().skipStory = true;
                }
            }

        }

        if (player.GetButtonUp("Action1"))
        {
            if (CameraController.GetComponent<LevelController>().storyActive)
            {
                // Resetting on release means a skip needs one continuous two-second hold.
                buttonTimer = 0;
                
            }
        }

        if (player.GetButtonDown("Action2"))
         {
            // Needs both cooldowns free and sets both, so Action1 is locked for 0.7 seconds and
            // Action2 for 5 seconds.
            if (!attackOnCD && !attack2OnCD && !hitStunned && !CameraController.GetComponent<LevelController>().isPaused)
            {

                attack2UI.GetComponent<SpriteRenderer>().sprite = attack2UI2;

                audioController.GetComponent<AudioController>().AxeUpper();
                anim.SetTrigger("Attack2");
                // The lunge is applied only on the ground: 400 forward along the facing and 200
                // up.
                if(grounded)
                {
                    if(facingRight)
                    {
                        rb2d.AddForce(new Vector2(400f, 200f));
                    }
                    else
                    {
                        rb2d.AddForce(new Vector2(-400f, 200f));
                    }
                }
                attackOnCD = true;
                attack2OnCD = true;
                StartCoroutine(AttackCD());
                StartCoroutine(Attack2CD());
            }
        }

        if (player.GetButtonDown("Action3"))
        {
            // The ult needs a full charge of 100 and is not blocked by hitStunned or attack2OnCD;
            // using it resets the charge to zero.
            if (!attackOnCD && CameraController.GetComponent<LevelController>().p2UltCharge >= 100f && !CameraController.GetComponent<LevelController>().isPaused)
            {
                anim.SetTrigger("Ult");
                audioController.GetComponent<AudioController>().Spin1();
                CameraController.GetComponent<LevelController>().p2UltCharge = 0;
                attackOnCD = true;
                StartCoroutine(AttackCD());
            }
        }

        if (player.GetButtonDown("Jump"))
        {
            if (grounded && !CameraController.GetComponent<LevelController>().isPaused && !hitStunned && !trapped)
            {
                jump = true;
            }
        }

        if(player.GetButtonDown("Start"))
        {
            // Start toggles the pause no matter what other state holds.
            CameraController.GetComponent<LevelController>().PauseUnPause();
        }


        //horizontal Input
        h = player.GetAxis("Move Horizontal");
    }


    /// <summary>
    /// Inside FixedUpdate Unity returns the fixed step from Time.deltaTime; with gravity -9.81 and
    /// fallMultiplier 2.5, each step while falling adds a further -14.7 times the step to the
    /// vertical speed.
    /// </summary>
    private void FixedUpdate()
    {
        if (rb2d.velocity.y < 0)
        {
            rb2d.velocity += Vector2.up * Physics2D.gravity.y * (fallMultiplier - 1) * Time.deltaTime;
        }
        else if (rb2d.velocity.y > 0 && !player.GetButton("Jump"))
        {
            rb2d.velocity += Vector2.up * Physics2D.gravity.y * (lowJumpMultiplier - 1) * Time.deltaTime;
        }

        // While stunned or trapped, input drives no movement, so knockback and spike forces play
        // out unchanged.
        if (!hitStunned && !trapped)
        {
            PlayerMove();
        }
    }


    /// <summary>
    /// Force is added only while h * vx &lt; maxSpeed: with h = 1 and vx = 5 the product equals 5
    /// and no force is added, while pushing against the current motion gives a negative product and
    /// always adds force; any speed above maxSpeed is then clamped.
    /// </summary>
    void PlayerMove()
    {
        anim.SetFloat("Speed", Mathf.Abs(h));

        //Adding force to player for movement and speed.
        if (h * rb2d.velocity.x < maxSpeed)
            rb2d.AddForce(Vector2.right * h * moveForce);

        if (Mathf.Abs(rb2d.velocity.x) > maxSpeed)
        {
            rb2d.velocity = new Vector2(Mathf.Sign(rb2d.velocity.x) * maxSpeed, rb2d.velocity.y);
        }

        //Determines which way the player faces.
        if (h > 0 && !facingRight)
        {
            Flip();
        }
        else if (h < 0 && facingRight)
        {
            Flip();
        }

        //Handles Stopping player movement when not actively pressing buttons.
        if(h == 0 && grounded && !onIce)
        {
            // Without input on normal ground the player stops at once; on ice the horizontal speed
            // is kept.
            rb2d.velocity = new Vector2(0f, rb2d.velocity.y);
        }

        if (jump)
        {
            anim.SetTrigger("Jump");
            // Replaces the whole velocity, so horizontal speed drops to zero on the jump step.
            rb2d.velocity = Vector2.up * jumpForce;
            jump = false;
        }

    }

    /// <summary>
    /// Each tag is tested in turn; the hit tags share the justHit gate, so one hit blocks all of
    /// them until HitStunOver clears it.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "IceGround")
        {
            onIce = true;
        }

        if(col.gameObject.tag == "BoneJail")
        {
            anim.SetFloat("Speed", 0f);
            trapped = true;
        }


        // 5 damage. Knockback direction comes from which side the attacker is on; at equal x both
        // coroutines start and the later one wins.
        if (col.gameObject.tag == "EnemyAttack1" && !justHit)
        {
            justHit = true;
            hitStunned = true;
            anim.SetTrigger("Hit");
            CameraController.GetComponent<LevelController>().player2HP -= 5;
            StartCoroutine(HitStunOver());

            if(transform.position.x >= col.gameObject.transform.position.x)
            {
                StartCoroutine(KnockBackRight());
            }

            if (transform.position.x <= col.gameObject.transform.position.x)
            {
                StartCoroutine(KnockBackLeft());
            }
        }
        // Same as EnemyAttack1 but 10 damage.
        if (col.gameObject.tag == "EnemyAttack2" && !justHit)
        {
            justHit = true;
            hitStunned = true;
            anim.SetTrigger("Hit");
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

        // Same as EnemyAttack2, for bomb explosions.
        if (col.gameObject.tag == "GobBombExplode" && !justHit)
        {
            justHit = true;
            hitStunned = true;
            anim.SetTrigger("Hit");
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


        // Adds 10 charge, so ten small potions from empty reach the 100 the ult needs.
        if (col.gameObject.tag == "SmallUltPot" && !itemPickup)
        {
            itemPickup = true;
            audioController.GetComponent<AudioController>().PlayPotion();
            CameraController.GetComponent<LevelController>().p2UltCharge += 10;
            StartCoroutine(ItemPickupOver());
        }
        if (col.gameObject.tag == "LargeUltPot" && !itemPickup)
        {
            itemPickup = true;
            audioController.GetComponent<AudioController>().PlayPotion();
            CameraController.GetComponent<LevelController>().p2UltCharge = 100f;
            StartCoroutine(ItemPickupOver());
        }

        // Sets HP to 80, the same ceiling the small potion clamps to.
        if (col.gameObject.tag == "LargeHealthPot" && !itemPickup)
        {
            itemPickup = true;
            anim.SetTrigger("PickUp");
            healEffect.SetActive(true);
            audioController.GetComponent<AudioController>().PlayPotion();
            CameraController.GetComponent<LevelController>().player2HP = 80;
            StartCoroutine(ItemPickupOver());
        }
        // Adds 20 and clamps to 80; from 70 HP this gives 90, clamped to 80.
        if (col.gameObject.tag == "SmallHealthPot" && !itemPickup)
        {
            itemPickup = true;
            anim.SetTrigger("PickUp");
            healEffect.SetActive(true);
            audioController.GetComponent<AudioController>().PlayPotion();
            CameraController.GetComponent<LevelController>().player2HP += 20;
            if (CameraController.GetComponent<LevelController>().player2HP > 80)
            {
                CameraController.GetComponent<LevelController>().player2HP = 80;
            }
            StartCoroutine(ItemPickupOver());
        }

        // Spikes check justHit but never set it, so each new contact deals 5 damage. From above
        // the player is pushed up 1800; from below it is pushed down 1400 and right 300; at equal
        // y both apply.
        if(col.gameObject.tag == "Spikes" && !justHit)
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

        // Falling into a hole costs 10 HP with no justHit check and teleports the player to
        // respawn.
        if(col.gameObject.tag == "Respawn")
        {
            CameraController.GetComponent<LevelController>().player2HP -= 10;
            audioController.GetComponent<AudioController>().FallHole();
            transform.position = respawn.position;
            anim.SetTrigger("Hit");
        }

        // Unlike the other hits, this knockback applies at once, without the 0.1-second delay or
        // the velocity reset: 750 sideways and 400 up.
        if (col.gameObject.tag == "EneKB" && !justHit)
        {
            justHit = true;
            hitStunned = true;
            anim.SetTrigger("Hit");
            CameraController.GetComponent<LevelController>().player2HP -= 10;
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

        // STOP freezes control through hitStunned until a GO trigger clears it.
        if(col.gameObject.tag == "STOP")
        {
            hitStunned = true;
            anim.SetFloat("Speed", 0f);
        }
        if(col.gameObject.tag == "GO")
        {
            hitStunned = false;
        }

    }

    /// <summary>
    /// Leaving the ice or the jail undoes the matching state set on entry.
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
    /// Pickups reopen after 0.5 seconds and the heal effect hides after a further 0.5 seconds.
    /// </summary>
    IEnumerator ItemPickupOver()
    {
        yield return new WaitForSeconds(0.5f);
        itemPickup = false;
        yield return new WaitForSeconds(0.5f);
        healEffect.SetActive(false);
    }

    /// <summary>
    /// Moves the player and its ground-check object to layer 28 while invulnerable and back to
    /// layer 8 at the end. Control returns at 0.7 seconds and damage at 1.9 seconds, while the
    /// sprite blinks between half and full alpha every 0.1 seconds.
    /// </summary>
    IEnumerator HitStunOver()
    {
        audioController.GetComponent<AudioController>().PlayerHit2();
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
        // Skipped once death has begun, so a dying player stays stunned.
        if(!deathStarted)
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
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 0.5f);
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 1f);
        if(!deathStarted)
        {
            // The player can be damaged again from this point, about 1.9 seconds after the hit.
            justHit = false;
        }
        gameObject.layer = 8;
        groundCheckGO.layer = 8;
    }

    /// <summary>
    /// After 0.1 seconds the velocity is zeroed so the push of 450 sideways and 200 up always gives
    /// the same arc; it is skipped if the player is trapped by then.
    /// </summary>
    IEnumerator KnockBackRight()
    {
        yield return new WaitForSeconds(0.1f);
        if(!trapped)
        {
            rb2d.velocity = Vector2.zero;
            rb2d.AddForce(Vector2.right * 450f);
            rb2d.AddForce(Vector2.up * 200f);
        }
    }

    IEnumerator KnockBackLeft()
    {
        yield return new WaitForSeconds(0.1f);
        if (!trapped)
        {
            rb2d.velocity = Vector2.zero;
            rb2d.AddForce(Vector2.left * 450f);
            rb2d.AddForce(Vector2.up * 200f);
        }
    }

    /// <summary>
    /// Negating the x scale mirrors the sprite and every child, such as hitboxes, with it.
    /// </summary>
    void Flip()
    {

        facingRight = !facingRight;

        Vector3 theScale = transform.localScale;

        theScale.x *= -1;

        transform.localScale = theScale;
    }

    IEnumerator AttackCD()
    {
        yield return new WaitForSeconds(0.7f);
        attackOnCD = false;
    }

    /// <summary>
    /// Shows 5 to 1 one second apart, then clears the number, restores the ready icon and reopens
    /// Action2 after 5 seconds.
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
    /// True while the renderer is visible to a camera; CheckOnScreen reads it after its delay.
    /// </summary>
    bool onScreen;

    void OnBecameInvisible()
    {
        onScreen = false;
        // Started by name so that StopCoroutine by the same name in OnBecameVisible can cancel it.
        StartCoroutine("CheckOnScreen");
    }

    void OnBecameVisible()
    {
        onScreen = true;
        StopCoroutine("CheckOnScreen");
    }

    IEnumerator CheckOnScreen()
    {
        // Staying off-screen for 0.75 seconds sets HP to 0, and the next Update starts the death
        // sequence.
        yield return new WaitForSeconds(0.75f);
        if (!onScreen)
        {
            CameraController.GetComponent<LevelController>().player2HP = 0;
        }
    }

    /// <summary>
    /// Plays the death sound, waits 2 seconds so the Dead animation can play, then flags
    /// player2Dead on the LevelController and destroys this object.
    /// </summary>
    IEnumerator Death()
    {
        audioController.GetComponent<AudioController>().PlayerDeath();
        yield return new WaitForSeconds(2f);
        CameraController.GetComponent<LevelController>().player2Dead = true;
        Destroy(gameObject);

    }
}
