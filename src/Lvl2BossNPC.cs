/*
 * Makes a level-two boss figure wait until Lvl2Cam's moveNPCBoss flag turns on, then turn around,
 * laugh and walk right at 3.5 units per second before destroying itself. Update starts WalkAway
 * once, latched by walkingAway, and WalkAway sets moving, which Update turns into motion each
 * frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Lvl2BossNPC : MonoBehaviour
{
    public GameObject CameraController, audioController;
    Animator anim;
    bool walkingAway, moving;
    bool isFlipped;

    // Use this for initialization
    void Start ()
    {
        anim = GetComponent<Animator>();
        Flip();
    }
	
	// Update is called once per frame
	void Update ()
    {
		if(moving)
        {
            transform.Translate(Vector3.right * Time.deltaTime * 3.5f);
        }
        if(CameraController.GetComponent<Lvl2Cam>().moveNPCBoss && !walkingAway)
        {
            Debug.Log("BossMove");
            walkingAway = true;
            StartCoroutine(WalkAway());
        }
	}

    IEnumerator WalkAway()
    {
        yield return new WaitForSeconds(1f);
        Flip();
        moving = true;
        anim.SetTrigger("Walk");
        yield return new WaitForSeconds(0.25f);
        audioController.GetComponent<AudioController>().Laugh();
        yield return new WaitForSeconds(4f);
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Alternates between two rotations, tracked by isFlipped. Start flips the figure once, so the
    /// flip in WalkAway turns it back to the other facing before it walks.
    /// </summary>
    void Flip()
    {
        Quaternion rotator = this.transform.rotation;
        if (!isFlipped)
        {
            rotator.y = 180f;
            isFlipped = true;
        }
        else
        {
            rotator.y = 0f;
            isFlipped = false;
        }
        rotator.x = 0f;
        this.transform.rotation = rotator;
    }
}
