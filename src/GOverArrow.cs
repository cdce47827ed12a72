/*
 * Drives a two-option game-over menu in which an arrow marks either retry (1) or main menu (2),
 * with the choice stored in LevelController.arrowSelection on the object named Camera. Update
 * reads the vertical axis into h, places the arrow and acts on a Jump release. FixedUpdate
 * consumes h to step the selection, and StopMoving throttles repeated steps. Retrying spends an
 * extra life and reloads the current scene. Leaving adds the level score to the run total, saves a
 * high score, destroys the MainMenuController object and loads build index 1.
 */
using System.Collections;
using System.Collections.Generic;
using E7.Introloop;
using Rewired;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;

public class GOverArrow : MonoBehaviour
{
    public GameObject audioController;
    public GameObject mainMenu;
    public GameObject levelController;
    public Text retryText;
    public int playerId;
    Player player;
    bool selectionMade;
    /// <summary>
    /// Raw vertical axis, written in Update and read in FixedUpdate, so the two methods share this
    /// field.
    /// </summary>
    float h;
    /// <summary>
    /// True while a step is cooling down; StopMoving clears it after 0.25 seconds, so holding the
    /// stick steps the selection at most once per 0.25 seconds.
    /// </summary>
    bool moving;

    public Transform mmText;
    public Transform retryLocation;
    public Vector3 selectionPlacement;

    // Start is called before the first frame update
    void Start()
    {
        player = ReInput.players.GetPlayer(playerId);

        mainMenu = GameObject.Find("MainMenuController");

        levelController = GameObject.Find("Camera");

        // Every game-over screen opens with retry selected.
        levelController.GetComponent<LevelController>().arrowSelection = 1;
        
    }

    // Update is called once per frame
    void Update()
    {
        h = player.GetAxisRaw("Move Vertical");

        if (levelController.GetComponent<LevelController>().arrowSelection == 1)
        {
            // The arrow sits 0.8 units left of the selected option's text at the same height, with
            // z forced to 0.
            selectionPlacement = new Vector3(retryLocation.position.x - 0.8f, retryLocation.position.y, 0);
            this.transform.position = selectionPlacement;
        }

        if (levelController.GetComponent<LevelController>().arrowSelection == 2)
        {
            selectionPlacement = new Vector3(mmText.position.x - 0.8f, mmText.position.y, 0);
            this.transform.position = selectionPlacement;
        }

        if (player.GetButtonUp("Jump") && !selectionMade)
        {

            if (levelController.GetComponent<LevelController>().arrowSelection == 1)
            {
                // With no extra lives left, retry only plays the error sound and selectionMade
                // stays false, so the player can still pick the other option.
                if(mainMenu.GetComponent<MainMenuController>().extraLife > 0)
                {
                    selectionMade = true;
                    audioController.GetComponent<AudioController>().UISelection();

                    // selectionMade is already true, so further Jump releases are ignored during
                    // RetryLevel's 1 second wait.
                    StartCoroutine(RetryLevel());
                }
                else
                {
                    audioController.GetComponent<AudioController>().UIError();
                }
                
            }

            if (levelController.GetComponent<LevelController>().arrowSelection == 2)
            {
                selectionMade = true;
                audioController.GetComponent<AudioController>().UISelection();

                // The level score joins the run total before the high score check; for example, a
                // total of 500 and a currentScore of 300 compare 800 against the stored best.
                mainMenu.GetComponent<MainMenuController>().totalScore = (mainMenu.GetComponent<MainMenuController>().totalScore + levelController.GetComponent<LevelController>().currentScore);

                // Uses the same mode-keyed, strictly-greater high score save as the end of the
                // credits.
                if(mainMenu.GetComponent<MainMenuController>().multiplayer == true)
                {
                    if (mainMenu.GetComponent<MainMenuController>().totalScore > mainMenu.GetComponent<MainMenuController>().p2HighScore)
                    {
                        PlayerPrefs.SetInt("p2Score", mainMenu.GetComponent<MainMenuController>().totalScore);
                    }
                }
                else
                {
                    if (mainMenu.GetComponent<MainMenuController>().totalScore > mainMenu.GetComponent<MainMenuController>().p1HighScore)
                    {
                        PlayerPrefs.SetInt("p1Score", mainMenu.GetComponent<MainMenuController>().totalScore);
                    }
                }

                PlayerPrefs.Save();

                // Destroyed after its last read and before build index 1 loads.
                Destroy(GameObject.Find("MainMenuController"));

                SceneManager.LoadScene(1);
            }
        }
    }

    void FixedUpdate()
    {
        // A negative axis moves the selection from 1 to 2, and a positive one moves it from 2 to
        // 1. At either end the value is only reassigned and no sound plays, but the cooldown still
        // starts.
        if (h < -0.5f && moving == false)
        {
            moving = true;
            if (levelController.GetComponent<LevelController>().arrowSelection < 2)
            {
                levelController.GetComponent<LevelController>().arrowSelection += 1;
                audioController.GetComponent<AudioController>().UISelect();
            }
            else
            {
                levelController.GetComponent<LevelController>().arrowSelection = 2;
            }

            StartCoroutine(StopMoving());
        }

        if (h > 0.5f && moving == false)
        {
            moving = true;
            if (levelController.GetComponent<LevelController>().arrowSelection > 1)
            {
                levelController.GetComponent<LevelController>().arrowSelection -= 1;
                audioController.GetComponent<AudioController>().UISelect();
            }
            else
            {
                levelController.GetComponent<LevelController>().arrowSelection = 1;
            }

            StartCoroutine(StopMoving());
        }
    }

    /// <summary>
    /// Spends one extra life at once and shows the remaining count, so with 2 lives the label reads
    /// "TRY AGAIN? (1)". After 1 second it clears the dead flags (both players in multiplayer,
    /// player 1 otherwise), stops the Introloop music and reloads the active scene asynchronously.
    /// </summary>
    IEnumerator RetryLevel()
    {
        mainMenu.GetComponent<MainMenuController>().extraLife -= 1;
        retryText.text = "TRY AGAIN? (" + mainMenu.GetComponent<MainMenuController>().extraLife + ")";

        yield return new WaitForSeconds(1f);

        if (mainMenu.GetComponent<MainMenuController>().multiplayer == true)
        {
            mainMenu.GetComponent<MainMenuController>().p1Dead = false;
            mainMenu.GetComponent<MainMenuController>().p2Dead = false;
        }
        else
        {
            mainMenu.GetComponent<MainMenuController>().p1Dead = false;
        }

        IntroloopPlayer.Instance.Stop();
        SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex);
    }

    IEnumerator StopMoving()
    {
        yield return new WaitForSeconds(0.25f);
        Debug.Log(levelController.GetComponent<LevelController>().arrowSelection);
        moving = false;
    }
}
