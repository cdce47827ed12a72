/*
 * A breakable obstacle that starts with 40 HP and loses 20 per qualifying attack, so two hits
 * break it. OnTriggerEnter2D compares the hitting object's tag against a fixed set of attack tags.
 * AfterHit plays a hit sound, flashes the sprite red and holds justHit to block more damage.
 * Update notices when HP reaches zero, triggers JailDown and destroys the object 1.2 seconds
 * later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BoneJail : MonoBehaviour
{
    private int HP = 40;
    public GameObject audioController;
    private Animator anim;
    private bool deathStarted;
    private bool justHit;
    
    void Start()
    {
        anim = GetComponent<Animator>();
        audioController = GameObject.Find("AudioController");
    }

    // Update is called once per frame
    void Update()
    {
        // deathStarted lets this block run only once. Without it, every frame with HP at or below
        // zero would fire another trigger and start another destroy coroutine.
        if (HP <= 0 && deathStarted == false)
        {
            deathStarted = true;
            anim.SetTrigger("JailDown");
            StartCoroutine(Destroy());
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // Every tag check also requires justHit to be false. AfterHit sets justHit before its
        // first yield, so once one branch starts the coroutine the later checks in the same call
        // fail. Only one hit counts per trigger event.
        if (col.gameObject.tag == "PlayerAttack1" && justHit == false)
        {
            HP = HP - 20;
            StartCoroutine(AfterHit());
        }

        if (col.gameObject.tag == "RogueDash" && justHit == false)
        {
		    HP = HP - 20;
		    StartCoroutine(AfterHit());
        }

        if (col.gameObject.tag == "PlayerAttack2" && justHit == false)
	    {
		    HP = HP - 20;
		    StartCoroutine(AfterHit());
	    }

        if (col.gameObject.tag == "PlayerAttack4" && justHit == false)
        {
            HP = HP - 20;
            StartCoroutine(AfterHit());
        }

        if (col.gameObject.tag == "UltStun" && justHit == false)
        {
            HP = HP - 20;
            StartCoroutine(AfterHit());
        }

        if (col.gameObject.tag == "GobBombExplode" && justHit == false)
        {
            HP = HP - 20;
            StartCoroutine(AfterHit());
        }

        if (col.gameObject.tag == "IceNova" && justHit == false)
        {
            HP = HP - 20;
            StartCoroutine(AfterHit());
        }

        if (col.gameObject.tag == "BarbAttack2" && justHit == false)
        {
            HP = HP - 20;
            StartCoroutine(AfterHit());
        }

        if (col.gameObject.tag == "RogueStab" && justHit == false)
	    {
		    HP = HP - 20;
		    StartCoroutine(AfterHit());
	    }
    }

    IEnumerator AfterHit()
	{
        justHit = true;
        audioController.GetComponent<AudioController>().PlayHit1();
		yield return new WaitForSeconds(0.2f);

		gameObject.GetComponent<SpriteRenderer>().material.color = Color.red;
		yield return new WaitForSeconds(0.08f);
		gameObject.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 1);
		yield return new WaitForSeconds(0.08f);
		gameObject.GetComponent<SpriteRenderer>().material.color = Color.red;
		yield return new WaitForSeconds(0.08f);
		gameObject.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 1);
		// justHit is cleared before the final wait, so the damage block lasts 0.2 + 3 × 0.08 =
		// 0.44 seconds, not 0.52.
		justHit = false;
		yield return new WaitForSeconds(0.08f);
	}

    IEnumerator Destroy()
    {
        yield return new WaitForSeconds(1.2f);
        Destroy(gameObject);
    }

}
