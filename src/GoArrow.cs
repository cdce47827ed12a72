/*
 * Blinks this sprite with a sound every time the object is enabled. OnEnable shows the sprite
 * opaque, finds the AudioController by name, plays its GoArrow sound and starts Flash.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;

public class GoArrow : MonoBehaviour
{
    public GameObject audioController;

    void Awake()
    {
      
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {
        GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 1);

        audioController = GameObject.Find("AudioController");

        audioController.GetComponent<AudioController>().GoArrow();

        StartCoroutine(Flash());
    }

    /// <summary>
    /// Switches the sprite off and on every 0.6 seconds, plays the sound at each turn-on, and ends
    /// dark before restarting itself. The restarted pass begins by setting the sprite dark again,
    /// so it stays dark for 1.2 seconds between loops. The first pass shows four flashes, counting
    /// the one from OnEnable, and each later 4.2 second loop shows three.
    /// </summary>
    IEnumerator Flash()
    {
        yield return new WaitForSeconds(.6f);

        GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0);

        yield return new WaitForSeconds(.6f);

        GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 1);

        audioController.GetComponent<AudioController>().GoArrow();

        yield return new WaitForSeconds(.6f);

        GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0);

        yield return new WaitForSeconds(.6f);

        GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 1);

        audioController.GetComponent<AudioController>().GoArrow();

        yield return new WaitForSeconds(.6f);

        GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0);

        yield return new WaitForSeconds(.6f);

        GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 1);

        audioController.GetComponent<AudioController>().GoArrow();

        yield return new WaitForSeconds(.6f);

        GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0);

        StartCoroutine(Flash());
    }
}
