/*
 * Shows two logo objects in turn and plays two sounds during the second one, then reveals the
 * canvas and accepts input. A Jump release from the Rewired player playerId is ignored until
 * inputReady is set. Only the first accepted release plays the selection sound and loads the next
 * build index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Rewired;

public class Intro : MonoBehaviour
{
    public int playerId;
    Player player;
    public GameObject zennotiaLogo;
    public GameObject welrirenLogo;
    public GameObject audioController;

    public GameObject canvas;

    bool selectionMade;
    bool inputReady;

    private void Start()
    {
        Cursor.visible = false;

        player = ReInput.players.GetPlayer(playerId);

        StartCoroutine(Logos());

    }

    // Update is called once per frame
    void Update()
    {
        if (player.GetButtonUp("Jump") && !selectionMade && inputReady)
        {
            selectionMade = true;
            audioController.GetComponent<AudioController>().UISelection();
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
    }

    /// <summary>
    /// Input opens 1.5 + 5 + 1.55 + 0.63 + 3.5 = 12.18 seconds after Start. The second logo stays
    /// up for 5.68 seconds, with its sounds 1.55 and 2.18 seconds into it.
    /// </summary>
    IEnumerator Logos()
    {
        yield return new WaitForSeconds(1.5f);
        welrirenLogo.SetActive(true);

        yield return new WaitForSeconds(5f);
        welrirenLogo.SetActive(false);

        zennotiaLogo.SetActive(true);

        yield return new WaitForSeconds(1.55f);
        audioController.GetComponent<AudioController>().CatSound();

        yield return new WaitForSeconds(.63f);
        audioController.GetComponent<AudioController>().ChickSound();

        yield return new WaitForSeconds(3.5f);
        zennotiaLogo.SetActive(false);

        canvas.SetActive(true);
        inputReady = true;
    }
}
