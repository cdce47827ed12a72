/*
 * Mirrors itself horizontally, then after 0.8 seconds plays the shield-slam sound through the
 * scene's AudioController and spawns sbPre at sbSpawn's position and rotation, lingering 2.5
 * seconds before destroying itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KnightSF : MonoBehaviour
{
    public GameObject audioController;

    public Transform sbPre;
    public Transform sbSpawn;
    void Start()
    {
        // This lookup replaces any inspector value, so the sound call depends on an object with
        // exactly this name.
        audioController = GameObject.Find("AudioController");
        StartCoroutine(Remove());

        Vector3 aScale = this.transform.localScale;
        aScale.x = aScale.x * -1;
        transform.localScale = aScale;
    }
    void Update()
    {
        
    }

    IEnumerator Remove()
    {
        yield return new WaitForSeconds(0.8f);
        audioController.GetComponent<AudioController>().ShieldSlam();
        Instantiate(sbPre, sbSpawn.position, sbSpawn.rotation);
        yield return new WaitForSeconds(2.5f);
        Destroy(this.gameObject);
    }
}
