/*
 * Fades this object's sprite in when the scene starts. Alpha is set to 0.1 at once, then raised to
 * 0.2, 0.4, 0.6, 0.8 and 1 at 0.2 second intervals, so the sprite is opaque one second after
 * Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class GameOverBG : MonoBehaviour
{
    private void Start()
    {
        // Set before the coroutine starts so that the first rendered frame already uses the low
        // alpha.
        GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0.1f);

        StartCoroutine(FadeIn());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator FadeIn()
    {
        yield return new WaitForSeconds(0.2f);

        GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0.2f);

        yield return new WaitForSeconds(0.2f);

        GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0.4f);

        yield return new WaitForSeconds(0.2f);

        GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0.6f);

        yield return new WaitForSeconds(0.2f);

        GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0.8f);

        yield return new WaitForSeconds(0.2f);

        GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 1f);
    }
}
