/*
 * Runs two independent timers from Start: at 0.75 seconds it plays the lightning sound, and at 2.2
 * seconds it destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LightningBolt : MonoBehaviour
{
    GameObject audioController;
    void Start()
    {
        // Found by name once here; the delayed sound call relies on it being present.
        audioController = GameObject.Find("AudioController");
        StartCoroutine(MakeSound());
        StartCoroutine(Remove());
    }
    void Update()
    {

    }

    IEnumerator MakeSound()
    {
        yield return new WaitForSeconds(0.75f);
        audioController.GetComponent<AudioController>().Lightning();
    }

    IEnumerator Remove()
    {
        yield return new WaitForSeconds(2.2f);
        Destroy(this.gameObject);
    }
}
