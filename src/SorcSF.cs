/*
 * Plays a timed sequence of three pairs of fire pillars. After one second the coroutine records
 * where the six markers are, then at gaps of 0.3, 0.5 and 0.7 seconds it plays the pillar sound
 * and spawns fire1Pre at two markers. It destroys itself 1.5 seconds after the last pair.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Pathfinding;

public class SorcSF : MonoBehaviour
{
    public GameObject audioController;
    public Transform fire1;
    public Transform fire2;
    public Transform fire3;
    public Transform fire4;
    public Transform fire5;
    public Transform fire6;
    public Transform fire1Pre;

    void Start()
    {
        // Any value set in the Inspector is replaced by the scene object named AudioController,
        // which must carry an AudioController component for the FirePillar calls.
        audioController = GameObject.Find("AudioController");

        StartCoroutine(Remove());
    }

    void Update()
    {
        
    }

    private IEnumerator Remove()
    {
        yield return new WaitForSeconds(1f);

        // Positions are copied once here, so every pillar appears where its marker was at the
        // one-second mark, while rotation is read live from the marker at spawn time.
        Vector2 newFire1 = new Vector2(fire1.position.x, fire1.position.y);
        Vector2 newFire2 = new Vector2(fire2.position.x, fire2.position.y);
        Vector2 newFire3 = new Vector2(fire3.position.x, fire3.position.y);
        Vector2 newFire4 = new Vector2(fire4.position.x, fire4.position.y);
        Vector2 newFire5 = new Vector2(fire5.position.x, fire5.position.y);
        Vector2 newFire6 = new Vector2(fire6.position.x, fire6.position.y);

        yield return new WaitForSeconds(0.3f);

        audioController.GetComponent<AudioController>().FirePillar();

        Instantiate(fire1Pre, newFire1, fire1.rotation);
        Instantiate(fire1Pre, newFire2, fire2.rotation);

        yield return new WaitForSeconds(0.5f);

        audioController.GetComponent<AudioController>().FirePillar();

        Instantiate(fire1Pre, newFire3, fire3.rotation);
        Instantiate(fire1Pre, newFire4, fire4.rotation);

        yield return new WaitForSeconds(0.7f);

        audioController.GetComponent<AudioController>().FirePillar();

        Instantiate(fire1Pre, newFire5, fire5.rotation);
        Instantiate(fire1Pre, newFire6, fire6.rotation);

        yield return new WaitForSeconds(1.5f);

        Destroy(this.gameObject);
    }
}
