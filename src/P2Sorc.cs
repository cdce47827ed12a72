/*
 * Drives player two's sorcerer: Update reads Rewired input and starts attacks, jumps and pause,
 * FixedUpdate applies horizontal force and stronger gravity, and trigger callbacks apply damage,
 * pickups and hazards. Health, ult charge, pause and story-skip state live on a LevelController
 * fetched from CameraController, which this script both reads and writes. Boolean flags gate each
 * action, and timed coroutines clear them. A jump press only sets a flag in Update, and PlayerMove
 * applies it on the next physics step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Rewired;
using Pathfinding;

/// <summary>
/// Needs an Animator, a Rigidbody2D and a SpriteRenderer on the same object, because Awake and
/// HitStunOver fetch them with GetComponent.
/// </summary>
public class P2Sorc : MonoBehaviour
{
    /// <summary>
    /// While falling, FixedUpdate adds gravity scaled by (fallMultiplier - 1), so 2.5 with a
    /// gravity scale of 1 gives about 2.5 times normal gravity on the way down.
    /// </summary>
    public float fallMultiplier = 2.5f;
    /// <summary>
    /// Same extra gravity, applied while still rising after Jump has been released, which cuts the
    /// jump short.
    /// </summary>
    public float lowJumpMultiplier = 2.5f;

    /// <summary>
    /// Force per unit of axis input, added each physics step unless the speed check in PlayerMove
    /// blocks it.
    /// </summary>
    public float moveForce = 365f;
    public float maxSpeed = 5f;
    /// <summary>
    /// Assigned directly as upward velocity, replacing the whole velocity; it is not added as a
    /// force.
    /// </summary>
    public float jumpForce = 1f;
    public GameObject CameraController;
    public GameObject audioController;
    public int playerId = 1; // The Rewired player id of this character

    private Rigidbody2D rb2d;                   
    /// <summary>
    /// Latest horizontal axis value read in Update and consumed in FixedUpdate.
    /// </summary>
    private float h;

    /// <summary>
    /// Toggled only by Flip, so it stays in step with the sign of localScale.x.
    /// </summary>
    [HideInInspector] public bool facingRight = true;         
    public Transform respawn;

    /// <summary>
    /// Shared lock set by every attack; AttackCD clears it 0.8 s later, so no two attacks start
    /// closer than that.
    /// </summary>
    private bool attackOnCD;    
    /// <summary>
    /// Lock for Action2 alone, cleared only at the end of Attack2CD, 5 s after the cast.
    /// </summary>
    private bool attack2OnCD;
    private bool justUlted;
    /// <summary>
    /// Debounce so one touch of a potion applies once; ItemPickupOver clears it after 0.5 s.
    /// </summary>
    private bool itemPickup;
    /// <summary>
    /// Set while inside an IceGround trigger, where PlayerMove skips the instant stop so the player
    /// keeps sliding.
    /// </summary>
    private bool onIce;
    /// <summary>
    /// Set while inside a BoneJail trigger; it blocks movement, jumping and knockback, and turns
    /// Action1 into the arcane spell.
    /// </summary>
    private bool trapped;

    /// <summary>
    /// Countdown sprites shown in turn by Attack2CD, from CDNum5 down to CDNum1.
    /// </summary>
    public Sprite CDNum1;   
    public Sprite CDNum2;
    public Sprite CDNum3;
    public Sprite CDNum4;
    public Sprite CDNum5;
    public GameObject attack2CDNum;

    /// <summary>
    /// attack2UI1 is shown while Action2 is ready and attack2UI2 while it is cooling down.
    /// </summary>
    public Sprite attack2UI1;
    public Sprite attack2UI2;
    public GameObject attack2UI;

    /// <summary>
    /// Blocks movement and attacks; hits, death and STOP triggers set it, and HitStunOver (unless
    /// dying) or a GO trigger clears it.
    /// </summary>
    private bool hitStunned;
    /// <summary>
    /// Damage window flag: set on a hit and cleared at the end of HitStunOver about 2.1 s later, so
    /// damage triggers with a !justHit check are ignored until then.
    /// </summary>
    private bool justHit;
    
    /// <summary>
    /// Chooses which bolt prefab BoltSpawn uses; PlayerMove changes it only when turning while no
    /// cast is in progress.
    /// </summary>
    private bool shootRight;
    /// <summary>
    /// While either cast flag is set, PlayerMove refuses to flip, so the spell fires the way the
    /// cast started.
    /// </summary>
    private bool shooting;
    private bool shooting2;
    public Transform arcaneAttack;
    public Transform arcaneATKSP;
    public Transform icePre;
    public Transform iceSpawn;
    public Transform boltPre;
    public Transform boltPre2;
    public Transform boltSpawn;
    public Transform fire1Pre;

    public float jumpMoveSpeed;
    public Transform groundCheck;
    /// <summary>
    /// Its layer is switched together with the player's own in HitStunOver.
    /// </summary>
    public GameObject groundCheckGO;
    private bool grounded;
    public LayerMask groundLayer;
    public GameObject groundAttack;
    private Player player; // The Rewired Player
    private Animator anim;
    [HideInInspector] public bool jump;
    
    public Transform fire1;
    public Transform fire2;
    public Transform fire3;
    public Transform fire4;
    public Transform fire5;
    public Transform fire6;

    /// <summary>
    /// Hold timing for skipping the story: both are set on press and buttonTimer grows while
    /// Action1 is held.
    /// </summary>
    private float buttonTimer;
    private float startTime;
    public GameObject healEffect;

    /// <summary>
    /// Makes the death sequence run once and stops HitStunOver from lifting the stun after death.
    /// </summary>
    private bool deathStarted;

    /// <summary>
    /// Cleared when the renderer leaves view; CheckOnScreen kills the player if it is still false
    /// 0.75 s later.
    /// </summary>
    private bool onScreen;



    private void Awake()
    {
        player = ReInput.players.GetPlayer(playerId);
        anim = GetComponent<Animator>();
        rb2d = GetComponent<Rigidbody2D>();
        // The Action2 icon starts in its ready state.
        attack2UI.GetComponent<SpriteRenderer>().sprite = attack2UI1;
    }

    private void Start()
    {
        // Bolts fire right at first, matching the default facingRight of true.
        shootRight = true;
    }

    private void Update()
    {
        // Runs once when HP reaches zero; setting hitStunned and justHit blocks further input and
        // damage while Death plays out.
        if(CameraController.GetComponent<LevelController>().player2HP <= 0 && !deathStarted)
        {
            deathStarted = true;
            anim.SetTrigger("Dead");
            hitStunned = true;
            justHit = true;
            StartCoroutine(Death());
        }

        //checking for groundedness
        grounded = Physics2D.OverlapArea(new Vector2(transform.position.x - 0.22f, transform.position.y + 0.065f), new Vector2(transform.position.x + 0.243f, transform.position.y - 0.1f), groundLayer);
        // The overlap box spans from 0.22 left to 0.243 right and from 0.065 above to 0.1 below
        // the transform position; any groundLayer collider inside it counts as ground, and the
        // Animator mirrors the result.
        if (grounded == true)
        {
            anim.SetBool("Grounded", true);
        }
        else
        {
            anim.SetBool("Grounded", false);
        }

        // Action1 does two jobs: during a story it starts the hold-to-skip timer, and it also
        // attacks, since the attack block does not check storyActive.
        if (player.GetButtonDown("Action1"))
        {
            if (CameraController.GetComponent<LevelController>().storyActive)
            {
                startTime = Time.time;
                buttonTimer = startTime;
            }
            if (!attackOnCD && !hitStunned && !CameraController.GetComponent<LevelController>().isPaused)
            {
                // When trapped, Action1 casts the arcane spell with the Ult animation trigger
                // instead of a bolt.
                if (!trapped)
                {
                    anim.SetTrigger("Attack");
                    shooting = true;
                    StartCoroutine(BoltSpawn());
                    attackOnCD = true;
                    StartCoroutine(AttackCD());
                }
                else
                {
                    anim.SetTrigger("Ult");
                    StartCoroutine(ArcaneATKSpawn());
                    attackOnCD = true;
                    StartCoroutine(AttackCD());
                }
            }
        }

        // Example: pressed at t = 10, startTime and buttonTimer are both 10; deltaTime accumulates
        // each held frame, so after just over 2 s buttonTimer passes 12 and skipStory is set.
        if (player.GetButton("Action1") && CameraController.GetComponent<LevelController>().storyActive)
        {
            buttonTimer += Time.deltaTime;
            if (buttonTimer > startTime + 2)
            {
                CameraController.GetComponent<LevelController>().skipStory = true;
            }
        }
        // Releasing resets the timer, and the next press sets both values again, so holds don't
        // add up across presses.
        if(player.GetButtonUp("Action1") && CameraController.GetComponent<LevelController>().storyActive)
        {
            buttonTimer = 0f;
        }


        // The ice spell needs both locks clear and sets both; the ice itself spawns 0.5 s later
        // inside Attack2CD.
        if (player.GetButtonDown("Action2") && !attackOnCD && !attack2OnCD && !hitStunned && !CameraController.GetComponent<LevelController>().isPaused)
        {  
            shooting2 = true;
            anim.SetTrigger("Attack2");
            attack2UI.GetComponent<SpriteRenderer>().sprite = attack2UI2;
            attackOnCD = true;
            attack2OnCD = true;
            StartCoroutine(AttackCD());
            StartCoroutine(Attack2CD());
        }

        if (player.GetButtonDown("Action3") && !attackOnCD && !hitStunned )
        {
            // The ult needs a full charge of 100; the charge is zeroed only when the game isn't
            // paused, so a press during pause keeps it.
            if(CameraController.GetComponent<LevelController>().p2UltCharge >= 100f)
            {
                if (!CameraController.GetComponent<LevelController>().isPaused)
                {
                    // Ult runs up to its first yield right here, so the fire positions are
                    // captured at the moment of the press.
                    StartCoroutine(Ult());
                    CameraController.GetComponent<LevelController>().p2UltCharge = 0;
                    anim.SetTrigger("Ult");
                    attackOnCD = true;
                    StartCoroutine(AttackCD());
                }
                
            }
        }
        // Only sets a flag; PlayerMove applies it on the next physics step in which movement is
        // allowed, and the flag stays set until then.
        if (player.GetButtonDown("Jump") && grounded && !CameraController.GetComponent<LevelController>().isPaused) //jumping
        {
            if (!hitStunned && !trapped)
            {
                jump = true;
            }
        }

        // Start toggles pause regardless of stun, cooldown or death state.
        if (player.GetButtonDown("Start")) //pausing
        {
            CameraController.GetComponent<LevelController>().PauseUnPause();
        }

        h = player.GetAxis("Move Horizontal"); //movement
    }

    private void FixedUpdate()
    {
        // Movement is skipped while stunned or trapped, but the gravity changes below still apply.
        if (!hitStunned && !trapped)
        {
            PlayerMove();
        }

        //this speeds up the falling if falling
        if (rb2d.velocity.y < 0)
        {
            // In FixedUpdate, Time.deltaTime is the fixed step; with gravity -9.81, a multiplier
            // of 2.5 and a 0.02 s step, each step adds about -0.29 to the vertical velocity.
            rb2d.velocity += Vector2.up * Physics2D.gravity.y * (fallMultiplier - 1) * Time.deltaTime;
        }
        //this is for shorter jumps if u let go early but are still going up
        else if (rb2d.velocity.y > 0 && !player.GetButton("Jump"))
        {
            rb2d.velocity += Vector2.up * Physics2D.gravity.y * (lowJumpMultiplier - 1) * Time.deltaTime;
        }
    }

    private void PlayerMove()
    {
        anim.SetFloat("Speed", Mathf.Abs(h));

        // Compares input times velocity rather than speed alone. Example: h = 1 and vx = 5 gives
        // 5, so no force; h = 0.5 and vx = 8 gives 4, so force is still added, and the clamp below
        // limits the result.
        if (h * rb2d.velocity.x < maxSpeed) //movement
        {
            rb2d.AddForce(Vector2.right * h * moveForce);
        }

        if (Mathf.Abs(rb2d.velocity.x) > maxSpeed)
        {
            // Clamps horizontal speed to maxSpeed and keeps its direction.
            rb2d.velocity = new Vector2(Mathf.Sign(rb2d.velocity.x) * maxSpeed, rb2d.velocity.y);
        }

        // Facing and shootRight change only when no cast is running, so a bolt or ice spell keeps
        // the direction it started with.
        if (h > 0 && !facingRight)//flipping based on movement direction
        {
            if (!shooting && !shooting2)
            {
                shootRight = true;
                Flip();
            }
        }
        else if (h < 0 && facingRight)
        {
            if (!shooting && !shooting2)
            {
                shootRight = false;
                Flip();
            }
        }
        // Without input on non-ice ground, horizontal velocity is zeroed at once, so there is no
        // slide.
        if (h == 0 && grounded && onIce == false)
        {
            rb2d.velocity = new Vector2(0, rb2d.velocity.y);
        }
        if (jump)
        {
            anim.SetTrigger("Jump");
            // Replacing the whole velocity also zeroes horizontal speed for this step.
            rb2d.velocity = Vector2.up * jumpForce;
            jump = false;
        }
    }

    /// <summary>
    /// Tags are checked one after another; most damage cases require !justHit, so only the first
    /// hit in a window counts.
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
        // Costs 5 HP; the side is chosen by comparing x positions, and when they are equal both
        // knockback coroutines start.
        if(col.gameObject.tag == "EnemyAttack1" && !justHit)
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
            if (transform.position.x <= col.gameObject.transform.position.x)
            {
                StartCoroutine(KnockBackLeft());
            }
        }
        // Same as the case above but costs 10 HP.
        if(col.gameObject.tag == "EnemyAttack2" && !justHit)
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
        // Same pattern, costing 20 HP.
        if (col.gameObject.tag == "GobBombExplode" && !justHit)
        {
            justHit = true;
            hitStunned = true;
            anim.SetTrigger("Hit");
            CameraController.GetComponent<LevelController>().player2HP -= 20;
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
        // Adds 10 charge with no cap here and plays no PickUp animation.
        if (col.gameObject.tag == "SmallUltPot" && !itemPickup)
        {
            itemPickup = true;
            audioController.GetComponent<AudioController>().PlayPotion();
            CameraController.GetComponent<LevelController>().p2UltCharge += 10f;
            StartCoroutine(ItemPickupOver());
        }
        if (col.gameObject.tag == "LargeUltPot" && !itemPickup)
        {
            itemPickup = true;
            anim.SetTrigger("PickUp");
            audioController.GetComponent<AudioController>().PlayPotion();
            CameraController.GetComponent<LevelController>().p2UltCharge = 100f;
            StartCoroutine(ItemPickupOver());
        }
        // Sets health straight to 80, the same ceiling the small potion clamps to.
        if (col.gameObject.tag == "LargeHealthPot" && !itemPickup)
        {
            itemPickup = true;
            anim.SetTrigger("PickUp");
            healEffect.SetActive(true);
            audioController.GetComponent<AudioController>().PlayPotion();
            CameraController.GetComponent<LevelController>().player2HP = 80;
            StartCoroutine(ItemPickupOver());
        }
        // Example: 70 HP + 20 = 90, which is clamped back to 80.
        if (col.gameObject.tag == "SmallHealthPot" && !itemPickup)
        {
            itemPickup = true;
            anim.SetTrigger("PickUp");
            healEffect.SetActive(true);
            audioController.GetComponent<AudioController>().PlayPotion();
            CameraController.GetComponent<LevelController>().player2HP += 20;
            if(CameraController.GetComponent<LevelController>().player2HP > 80)
            {
                CameraController.GetComponent<LevelController>().player2HP = 80;
            }
            StartCoroutine(ItemPickupOver());
        }

        // Not gated by justHit, so every fall costs 10 HP, plays the hit animation and teleports
        // to the respawn point.
        if(col.gameObject.tag == "Respawn")
        {
            audioController.GetComponent<AudioController>().FallHole();
            CameraController.GetComponent<LevelController>().player2HP -= 10;
            transform.position = respawn.position;
            anim.SetTrigger("Hit");
    
        }

        // Spikes do not set justHit or stun, so they can hit again on each entry. Above the spikes
        // the push is 1800 up; below them it is 1400 down plus 300 right, and at equal height both
        // pushes apply.
        if (col.gameObject.tag == "Spikes" && !justHit)
        {
            anim.SetTrigger("Hit");
            audioController.GetComponent<AudioController>().Spikes();
            CameraController.GetComponent<LevelController>().player2HP -= 5;
            
            if(transform.position.y >= col.gameObject.transform.position.y)
            {
                rb2d.AddForce(Vector2.up * 1800f);
            }

            if (transform.position.y <= col.gameObject.transform.position.y)
            {
                rb2d.AddForce(Vector2.down * 1400f);
                rb2d.AddForce(Vector2.right * 300f);
            }  
        }

        // Unlike the other hits, knockback here is applied at once: 750 sideways and 400 up, with
        // both sides pushed when x is equal.
        if (col.gameObject.tag == "EneKB" && !justHit)
        {
            justHit = true;
            hitStunned = true;
            anim.SetTrigger("Hit");
            CameraController.GetComponent<LevelController>().player2HP -= 10;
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
        // STOP and GO freeze and release the player through hitStunned alone, without touching
        // justHit or the layer.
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
    /// Leaving a trigger clears only the ice and jail flags; the other tags have no exit handling.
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

    private IEnumerator ItemPickupOver()
    {
        // The debounce ends at 0.5 s, and the heal effect is hidden at 1 s.
        yield return new WaitForSeconds(.5f);
        itemPickup = false;
        yield return new WaitForSeconds(.5f);
        healEffect.SetActive(false);
    }

    private void Flip()
    {
        // Switch the way the player is labelled as facing.
        facingRight = !facingRight;

        // Multiply the player's x local scale by -1.
        Vector3 theScale = transform.localScale;
        // Scaling the transform also mirrors any child transforms.
        theScale.x *= -1;
        transform.localScale = theScale;
    }

    private IEnumerator AttackCD()
    {
        // The shared attack lock lasts 0.8 s.
        yield return new WaitForSeconds(.8f);
        attackOnCD = false;
    }

    private IEnumerator ArcaneATKSpawn()
    {
        // After a 0.15 s wind-up, the spell spawns only if no hit landed during it, at the spawn
        // point's position at that moment.
        yield return new WaitForSeconds(0.15f);
        if (hitStunned == false)
        {
            audioController.GetComponent<AudioController>().SorcSpell1();
            Instantiate(arcaneAttack, arcaneATKSP.position, arcaneATKSP.rotation);
        } 
    }
    private IEnumerator Attack2CD()
    {
        // Timeline: 5 shown at 0 s, ice spawned and facing freed at 0.5 s, then 4, 3, 2 and 1 at
        // 1, 2, 3 and 4 s; at 5 s the number clears, the ready icon returns and Action2 unlocks.
        attack2CDNum.GetComponent<SpriteRenderer>().sprite = CDNum5;
        yield return new WaitForSeconds(0.5f);
        audioController.GetComponent<AudioController>().IceSpell();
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

    private IEnumerator BoltSpawn()
    {
        // After 0.12 s the cast flag is cleared even if the bolt is cancelled; the bolt fires only
        // when not stunned, using boltPre when shootRight is set and otherwise boltPre2.
        yield return new WaitForSeconds(0.12f);
        shooting = false;
        if (hitStunned == false)
        {
            audioController.GetComponent<AudioController>().SorcSpell1();
            if (shootRight)
            {
                Instantiate(boltPre, boltSpawn.position, boltSpawn.rotation);
            }
            else
            {
                Instantiate(boltPre2, boltSpawn.position, boltSpawn.rotation);
            }
        }
    }

    private IEnumerator Ult()
    {
        
        // Positions are copied before any wait, so later movement of the fire transforms does not
        // shift the pillars; rotations are still read at spawn time.
        Vector2 newFire1 = new Vector2(fire1.position.x, fire1.position.y);
        Vector2 newFire2 = new Vector2(fire2.position.x, fire2.position.y);
        Vector2 newFire3 = new Vector2(fire3.position.x, fire3.position.y);
        Vector2 newFire4 = new Vector2(fire4.position.x, fire4.position.y);
        Vector2 newFire5 = new Vector2(fire5.position.x, fire5.position.y);
        Vector2 newFire6 = new Vector2(fire6.position.x, fire6.position.y);

        

        // The pillar pairs appear at 0.3 s, 0.8 s and 1.5 s after the press.
        yield return new WaitForSeconds(.3f);
        audioController.GetComponent<AudioController>().FirePillar();
        Instantiate(fire1Pre, newFire1, fire1.rotation);
        Instantiate(fire1Pre, newFire2, fire2.rotation);

        yield return new WaitForSeconds(.5f);
        audioController.GetComponent<AudioController>().FirePillar();
        Instantiate(fire1Pre, newFire3, fire3.rotation);
        Instantiate(fire1Pre, newFire4, fire4.rotation);

        yield return new WaitForSeconds(.7f);
        audioController.GetComponent<AudioController>().FirePillar();
        Instantiate(fire1Pre, newFire5, fire5.rotation);
        Instantiate(fire1Pre, newFire6, fire6.rotation);



    }

    private IEnumerator HitStunOver()
    {
        audioController.GetComponent<AudioController>().PlayerHit2();
        // The player and its ground check move to layer 28 during the damage window and go back to
        // layer 8 at its end.
        this.gameObject.layer = 28;
        groundCheckGO.layer = 28;
        yield return new WaitForSeconds(.2f);
        // Alpha switches between 0.5 and 1 every 0.1 s to blink the sprite.
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 0.5f);
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 1);
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 0.5f);
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 1);
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 0.5f);
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 1);
        // The stun lifts 0.7 s after the hit unless death has begun.
        if (!deathStarted)
        {
            hitStunned = false;
        }
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 0.5f);
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 1);
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 0.5f);
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 1);
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 0.5f);
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 1);
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 0.5f);
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 1);
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 0.5f);
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 1);
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 0.5f);
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 1);
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 0.5f);
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 1);
        // About 2.1 s after the hit, the player can take damage again and is restored to its
        // normal layer.
        justHit = false;
        this.gameObject.layer = 8;
        groundCheckGO.layer = 8;
    }
    private IEnumerator KnockBackRight()
    {
        // After 0.1 s, velocity is zeroed before pushing so the knockback is the same whatever the
        // player's speed was; it is skipped while trapped.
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
        yield return new WaitForSeconds(0.1f);
        if (!trapped)
        {
            rb2d.velocity = Vector2.zero;
            rb2d.AddForce(Vector2.left * 450);
            rb2d.AddForce(Vector2.up * 200);
        }
    }

    void OnBecameInvisible()
    {
        onScreen = false;
        // Started by name so that OnBecameVisible can stop it by the same name.
        StartCoroutine("CheckOnScreen");
    }
    void OnBecameVisible()
    {
        onScreen = true;
        // Coming back into view within 0.75 s cancels the pending off-screen kill.
        StopCoroutine("CheckOnScreen");
    }

    private IEnumerator CheckOnScreen()
    {
        yield return new WaitForSeconds(0.75f);
        if(!onScreen)
        {
            // Zeroing HP lets Update start the normal death sequence.
            CameraController.GetComponent<LevelController>().player2HP = 0;
        }
    }

    private IEnumerator Death()
    {
        // The 2 s wait gives the Dead animation time to play before the level is told and the
        // object is destroyed.
        audioController.GetComponent<AudioController>().PlayerDeath();
        yield return new WaitForSeconds(2f);
        CameraController.GetComponent<LevelController>().player2Dead = true;
        Destroy(gameObject);
    }
}
