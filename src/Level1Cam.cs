/*
 * Runs the first level's scripted sequence from the camera object: a timed story intro, camera
 * scrolling between enemy waves, a boss dialogue and the end-of-stage score tally. Start freezes
 * the players and plays the story. After 30 seconds, or once LevelController reports a skip, the
 * players appear, the song and the seconds timer start, and the camera scrolls to the first fight.
 * Each physics step, FixedUpdate reads LevelController's kill count and starts the next
 * CameraControl coroutine at each threshold; that coroutine scrolls the camera, spawns the next
 * wave and raises flags that Lvl1OceanBG and Lvl1Hole read. Destroying the stone starts EndLevel,
 * and LevelController's startEndScene then loads the next scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Rewired;
using E7.Introloop;
using Steamworks;
using UnityEngine.SceneManagement;

public class Level1Cam : MonoBehaviour
{
    /// <summary>
    /// Its AudioController plays a tick sound for each line revealed in the end-of-stage tally.
    /// </summary>
    public GameObject audioController;

    //Character Portraits
    public Sprite barbPort;
    public Sprite knightPort;
    public Sprite sorcPort;
    public Sprite tinkPort;
    public Sprite rangerPort;
    public Sprite thiefPort;
    public Sprite bossPort;
    /// <summary>
    /// The portrait shown for the player's lines in the boss dialogue; CameraControl6 replaces it
    /// with a character sprite before the dialogue starts.
    /// </summary>
    public Sprite playerPort;

    //Canvases
    public GameObject p1UI;
    /// <summary>
    /// Both player HUD canvases are hidden during the boss dialogue and shown again only for
    /// players who are still alive.
    /// </summary>
    public GameObject p2UI;
    //Deactivate player UI
    public GameObject goArrow;
    public GameObject portrait;
    public GameObject chatTextGO;
    public GameObject chatCanvas;
    public Text chatText;

    //Night BGs
    public bool nightBG2;
    public bool nightBG3;
    public bool nightBG4;
    public bool nightBG5;
    public bool nightBG6;

    //Main Intro
    int textNumber = 1;
    /// <summary>
    /// Incremented by EndChatText after each typed dialogue line has finished.
    /// </summary>
    int chatTextNumber = 1;
    public GameObject darkness1;
    public GameObject snake1;
    public GameObject snake2;
    public GameObject lancer1;
    public GameObject archer1;
    public GameObject gobo1;
    public GameObject lancer2;
    public GameObject bombGob1;
    public GameObject archer2;
    public GameObject bat1;
    public GameObject bat2;
    public GameObject bat3;
    public GameObject bat4;
    public GameObject lancer3;
    public GameObject lancer4;
    public GameObject archer3;
    public GameObject bombGob2;
    public GameObject boss;
    /// <summary>
    /// The level song starts when the story ends, the boss song after the boss dialogue, and the
    /// victory song after the stone is destroyed.
    /// </summary>
    public IntroloopAudio lvl1Song, victorySong, bossSong;
  
    //Enemy camera control
    public bool cameraPaused;
    public bool cameraRight;
    public bool cameraDown;
    public bool cameraUp;

    /// <summary>
    /// Each wave-end flag is set on the first line of its CameraControl coroutine, so that
    /// coroutine starts only once even though FixedUpdate keeps seeing the threshold met.
    /// </summary>
    bool firstFightEnded;
    bool secondFightEnded;
    bool thirdFightEnded;
    bool fourthFightEnded;
    bool fifthFightEnded;
    bool bossFightEnded;
    public bool moveScore;

    //Boss
    public GameObject storyTextBG;
    public Text storyText;
    public GameObject holdToSkip;
    /// <summary>
    /// Both typewriter coroutines clear this one string and append to it.
    /// </summary>
    string str;
    bool textDone;
    bool chatTextDone;
    public GameObject pressToCont;
    public GameObject scoreBG;
    public GameObject scoreText1;
    public Text scoreText2, healthScoreText, timeScoreText, stageTotalText, totalScoreText, stoneDestText;
    /// <summary>
    /// time counts whole seconds since play began and is ticked by Timer; the scores are computed
    /// once, in EndLevel.
    /// </summary>
    int time, healthScore, timeScore, stageScore, totalScore;
    public bool vikingDead;
    /// <summary>
    /// Lvl1Hole reads this flag and moves itself once it turns true.
    /// </summary>
    public  bool holeMoved;
    bool endStarted;
    public GameObject p1EndChar, p2EndChar;
    bool stopMove;
    bool storySkipped;
    private float speed = 1f;
    private Vector3 targetPosition;
    private Vector3 velocity = Vector3.zero;
    /// <summary>
    /// Set once the boss dialogue finishes, 2.5 s before the players regain control.
    /// </summary>
    public bool startBoss;
    // Use this for initialization
    void Start ()
	{
        // The story text starts fully transparent so that FadeStoryText can fade each line in from
        // zero.
        storyText.color = new Color(1f, 1f, 1f, 0f);
        // In this class, only the end of the boss dialogue clears playersStop.
        gameObject.GetComponent<LevelController>().playersStop = true;
        cameraPaused = true;
        gameObject.GetComponent<LevelController>().storyActive = true;
        // StartLevel and StartStory run side by side: the three story lines play while StartLevel
        // waits out its 30 seconds.
        StartCoroutine(StartLevel());
        StartCoroutine(StartStory());
        stopMove = true;
	}

	// Update is called once per frame

	void LateUpdate ()
	{
        //Level move routine
        if (cameraRight)
        {
            // Moves 1.2 world units per second at any frame rate because of Time.deltaTime; the
            // ocean background moves right at only 0.9 while cameraRight is set.
            transform.Translate(Vector3.right * Time.deltaTime * 1.2f);
        }

        if (cameraDown)
        {
            transform.Translate(Vector3.down * Time.deltaTime * 1.2f);
        }
        if (cameraUp)
        {
            transform.Translate(Vector3.up * Time.deltaTime * 1.2f);
        }
    }
    private void FixedUpdate()
    {
        // storySkipped latches, so the skip sequence starts once even though skipStory stays true.
        if (gameObject.GetComponent<LevelController>().skipStory && !storySkipped)
        {
            storySkipped = true;
            StartCoroutine(StorySkipStart());
        }
        // endStarted latches in the same way, so the end scene is set up once.
        if (gameObject.GetComponent<LevelController>().startEndScene && !endStarted)
        {
            endStarted = true;
            scoreText1.gameObject.SetActive(true);
            if (gameObject.GetComponent<LevelController>().player1Dead == false)//if player1 is alive...
            {
                player1.SetActive(false);
                p1EndChar.SetActive(true);
            }
            if (gameObject.GetComponent<LevelController>().player2Dead == false)//if player2 is alive...
            {
                player2.SetActive(false);
                p2EndChar.SetActive(true);
            }
            // The tally texts that EndLevel revealed are hidden again while the next scene loads
            // five seconds later.
            pressToCont.SetActive(false);
            scoreText2.gameObject.SetActive(false);
            stoneDestText.gameObject.SetActive(false);
            healthScoreText.gameObject.SetActive(false);
            timeScoreText.gameObject.SetActive(false);
            stageTotalText.gameObject.SetActive(false);
            totalScoreText.gameObject.SetActive(false);
            storyTextBG.SetActive(false);
            StartCoroutine(StartNextLevel());
        }
        // Each threshold is a running total of kills, not a count per wave. It is compared with
        // >=, so a wave ends even when two kills in one step carry the total past that value.
        if (gameObject.GetComponent<LevelController>().players == 1)
        {
            if (gameObject.GetComponent<LevelController>().enemiesDead >= 2 && !firstFightEnded)//First Fight Ended
            {
                // A coroutine runs synchronously up to its first yield, so firstFightEnded is
                // already true when this step ends.
                StartCoroutine(CameraControl2());
            }
            if (gameObject.GetComponent<LevelController>().enemiesDead >= 4 && !secondFightEnded)//Second Fight Ended
            {
                StartCoroutine(CameraControl3());
            }
            if (gameObject.GetComponent<LevelController>().enemiesDead >= 6 && !thirdFightEnded)//Third Fight Ended
            {
                StartCoroutine(CameraControl4());
            }
            if (gameObject.GetComponent<LevelController>().enemiesDead >= 8 && !fourthFightEnded)//Fourth Fight Ended
            {
                StartCoroutine(CameraControl5());
            }
            if (gameObject.GetComponent<LevelController>().enemiesDead >= 11 && !fifthFightEnded)//Fifth Fight Ended
            {
                StartCoroutine(CameraControl6());
            }
            
            // Destroying the stone ends the level whatever the kill count is; EndLevel sets
            // bossFightEnded before its first yield, so it starts once.
            if (gameObject.GetComponent<LevelController>().stoneDestroyed && !bossFightEnded)
            {
                StartCoroutine(EndLevel());
            }
        }
        else
        {
            // Two-player games use the same thresholds as one-player games.
            if (gameObject.GetComponent<LevelController>().enemiesDead >= 2 && !firstFightEnded)//First Fight Ended
            {
                StartCoroutine(CameraControl2());
            }
            if (gameObject.GetComponent<LevelController>().enemiesDead >= 4 && !secondFightEnded)//Second Fight Ended
            {
                StartCoroutine(CameraControl3());
            }
            if (gameObject.GetComponent<LevelController>().enemiesDead >= 6 && !thirdFightEnded)//Third Fight Ended
            {
                StartCoroutine(CameraControl4());
            }
            if (gameObject.GetComponent<LevelController>().enemiesDead >= 8 && !fourthFightEnded)//Fourth Fight Ended
            {
                StartCoroutine(CameraControl5());
            }
            if (gameObject.GetComponent<LevelController>().enemiesDead >= 11 && !fifthFightEnded)//Fifth Fight Ended
            {
                StartCoroutine(CameraControl6());
            }
            if (gameObject.GetComponent<LevelController>().stoneDestroyed && !bossFightEnded)
            {
                StartCoroutine(EndLevel());
            }
        }
    }

    void ChangeTextString2()
    {
        StartCoroutine(AnimateText("The villagers recently discovered him digging\r\nup graves in a nearby cemetery."));
    }
    void ChangeTextString3()
    {
        StartCoroutine(AnimateText("They sent their best fighters to confront him\r\nbut none have returned."));
    }
    /// <summary>
    /// Adds one character every 0.12 s and does nothing if the story was skipped. EndText starts as
    /// the last character is added, so textDone follows 1.9 s after the line is complete. An empty
    /// string never starts EndText.
    /// </summary>
    IEnumerator AnimateText(string strComplete)
    {
        if (!gameObject.GetComponent<LevelController>().skipStory)
        {
            int i = 0;
            str = "";
            while (i < strComplete.Length)
            {
                if (i == strComplete.Length - 1)
                {
                    StartCoroutine(EndText());
                }
                str += strComplete[i++];
                storyText.text = str;
                yield return new WaitForSeconds(0.12f);
            }
        }
    }

    IEnumerator EndText()
    {
        yield return new WaitForSeconds(1.9f);
        textDone = true;
        textNumber++;
    }

    IEnumerator AnimateChatText(string strComplete)
    {
        int i = 0;
        str = "";
        while (i < strComplete.Length)
        {
            if (i == strComplete.Length - 1)
            {
                StartCoroutine(EndChatText());
            }
            str += strComplete[i++];
            chatText.text = str;
            yield return new WaitForSeconds(0.05f);
        }
    }

    IEnumerator EndChatText()
    {
        yield return new WaitForSeconds(1.7f);
        chatTextDone = true;
        chatTextNumber++;
    }

    /// <summary>
    /// Each line is set while transparent and then faded. One fade lasts about 8.2 s (1.32 s in, a
    /// 6 s hold, 0.88 s out), so the 10 s and 9.5 s gaps keep fades from overlapping. The third
    /// fade starts at 19.95 s and ends near 28.15 s, before StartLevel acts at 30 s.
    /// </summary>
    IEnumerator StartStory()
    {
        storyText.text = "The first stone is in the possession of a necromancer\r\nwho lives just outside the village of Oakbrough.";
        yield return new WaitForSeconds(0.25f);
        StartCoroutine(FadeStoryText());
        yield return new WaitForSeconds(10f);
        storyText.text = "The villagers recently found him digging\r\nup graves in the nearby cemetery.";
        yield return new WaitForSeconds(0.1f);
        StartCoroutine(FadeStoryText());
        yield return new WaitForSeconds(9.5f);
        storyText.text = "They sent their best fighters to confront him.\r\nSadly, none have returned.";
        yield return new WaitForSeconds(0.1f);
        StartCoroutine(FadeStoryText());
    }

    /// <summary>
    /// Alpha rises in six steps of 0.22 s, holds for 6 s, then falls in four steps of 0.22 s.
    /// </summary>
    IEnumerator FadeStoryText()
    {
        yield return new WaitForSeconds(0.22f);
        storyText.color = new Color(1f, 1f, 1f, 0.1f);
        yield return new WaitForSeconds(0.22f);
        storyText.color = new Color(1f, 1f, 1f, 0.2f);
        yield return new WaitForSeconds(0.22f);
        storyText.color = new Color(1f, 1f, 1f, 0.4f);
        yield return new WaitForSeconds(0.22f);
        storyText.color = new Color(1f, 1f, 1f, 0.6f);
        yield return new WaitForSeconds(0.22f);
        storyText.color = new Color(1f, 1f, 1f, 0.8f);
        yield return new WaitForSeconds(0.22f);
        storyText.color = new Color(1f, 1f, 1f, 1f);
        yield return new WaitForSeconds(6f);
        storyText.color = new Color(1f, 1f, 1f, 0.8f);
        yield return new WaitForSeconds(0.22f);
        storyText.color = new Color(1f, 1f, 1f, 0.6f);
        yield return new WaitForSeconds(0.22f);
        storyText.color = new Color(1f, 1f, 1f, 0.4f);
        yield return new WaitForSeconds(0.22f);
        storyText.color = new Color(1f, 1f, 1f, 0.2f);
        yield return new WaitForSeconds(0.22f);
        storyText.color = new Color(1f, 1f, 1f, 0f);
    }

    /// <summary>
    /// Adds one to time each second and then starts itself again, so the count keeps running after
    /// the first call.
    /// </summary>
    IEnumerator Timer()
    {
        yield return new WaitForSeconds(1.0f);
        time++;
        StartCoroutine(Timer());
    }

    public GameObject player1;
    public GameObject player2;

    /// <summary>
    /// The skip path does the same setup as StartLevel after a 0.25 s delay, and also stops the
    /// story as soon as the skip is seen.
    /// </summary>
    IEnumerator StorySkipStart()
    {
        yield return new WaitForSeconds(0.25f);
        IntroloopPlayer.Instance.Play(lvl1Song);
        holdToSkip.SetActive(false);
        if (gameObject.GetComponent<LevelController>().players == 2)
        {
            player2.SetActive(true);
        }
        player1.SetActive(true);
        gameObject.GetComponent<LevelController>().storyActive = false;
        storyText.gameObject.SetActive(false);
        storyTextBG.SetActive(false);
        cameraRight = true;
        targetPosition = new Vector3(-8.25f, 4.44f, -10f);
        stopMove = false;
        StartCoroutine(Timer());
        StartCoroutine(CameraControl());
    }

    IEnumerator StartLevel()
    {
        yield return new WaitForSeconds(30f);
        // If the story was skipped during the 30 s wait, StorySkipStart has already done this
        // setup, so it is not repeated here.
        if (!gameObject.GetComponent<LevelController>().skipStory)
        {
            IntroloopPlayer.Instance.Play(lvl1Song);
            gameObject.GetComponent<LevelController>().storyActive = false;
            holdToSkip.SetActive(false);
            if (gameObject.GetComponent<LevelController>().players == 2)
            {
                player2.SetActive(true);
            }
            player1.SetActive(true);
            storyText.gameObject.SetActive(false);
            storyTextBG.SetActive(false);
            cameraRight = true;
            targetPosition = new Vector3(-8.25f, 4.44f, -10f);
            stopMove = false;
            StartCoroutine(Timer());
            StartCoroutine(CameraControl());
        }
    }

    IEnumerator StartNextLevel()
    {
        yield return new WaitForSeconds(5);
        {
            // Loads the scene that follows the active one in the build order.
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
    }
    /// <summary>
    /// Activates the boss at once, scrolls for 5.35 s (about 6.4 units at 1.2 per second), then
    /// stops the camera and spawns the two snakes.
    /// </summary>
    IEnumerator CameraControl()
    {
        boss.SetActive(true);
        yield return new WaitForSeconds(5.35f);
        cameraRight = false;
        stopMove = true;
        StartFirstFight();
    }

    void StartFirstFight()
    {
        snake1.SetActive(true);
        snake2.SetActive(true);
    }

    IEnumerator DisableGoArrow()
    {
        yield return new WaitForSeconds(4.6f);
        goArrow.SetActive(false);
    }
    /// <summary>
    /// Second leg: a 16 s scroll, about 19.2 units. DisableGoArrow hides the arrow after 4.6 s,
    /// while the camera is still moving.
    /// </summary>
    IEnumerator CameraControl2()
    {
        firstFightEnded = true;
        cameraRight = true;
        goArrow.SetActive(true);
        StartCoroutine(DisableGoArrow());
        yield return new WaitForSeconds(16f);
        cameraRight = false;
        StartSecondFight();
    }

    void StartSecondFight()
    {
        lancer1.SetActive(true);
        archer1.SetActive(true);
    }

    /// <summary>
    /// Third leg: the camera moves diagonally for 3.65 s, then only right for 12 s more. gobo1
    /// appears 2 s in, and the background switches at 0.75 s.
    /// </summary>
    IEnumerator CameraControl3()
    {
        secondFightEnded = true;
        StartCoroutine(ChangeBG2());
        cameraRight = true;
        cameraDown = true;
        StartCoroutine(Gobo1());
        goArrow.SetActive(true);
        StartCoroutine(DisableGoArrow());
        yield return new WaitForSeconds(3.65f);
        cameraDown = false;
        yield return new WaitForSeconds(12f);
        cameraRight = false;
        StartThirdFight();
    }

    IEnumerator Gobo1()
    {
        yield return new WaitForSeconds(2f);
        gobo1.SetActive(true);
    }

    IEnumerator ChangeBG2()
    {
        yield return new WaitForSeconds(0.75f);
        nightBG2 = true;
    }

    void StartThirdFight()
    {
        lancer2.SetActive(true);
        StartCoroutine(ThirdFightOtherSpawns());
    }

    /// <summary>
    /// With lancer2 spawned at the stop, bombGob1 follows after 3.5 s, archer2 after 6 s, and the
    /// next background 0.65 s after that.
    /// </summary>
    IEnumerator ThirdFightOtherSpawns()
    {
        yield return new WaitForSeconds(3.5f);
        bombGob1.SetActive(true);
        yield return new WaitForSeconds(2.5f);
        StartCoroutine(ChangeBG3());
        archer2.SetActive(true);
    }

    IEnumerator ChangeBG3()
    {
        yield return new WaitForSeconds(0.65f);
        nightBG3 = true;
    }

    /// <summary>
    /// Moves up and right for 3.35 s, then only right for 20.1 s, so the rightward scroll lasts
    /// 23.45 s in total.
    /// </summary>
    IEnumerator CameraControl4()
    {
        thirdFightEnded = true;
        cameraUp = true;
        cameraRight = true;
        goArrow.SetActive(true);
        StartCoroutine(DisableGoArrow());
        yield return new WaitForSeconds(3.35f);
        cameraUp = false;
        yield return new WaitForSeconds(20.1f);
        cameraRight = false;
        StartFourthFight();
    }

    void StartFourthFight()
    {
        StartCoroutine(ChangeBG4());
    }

    /// <summary>
    /// The fourth wave comes only from here: bat1 appears 0.9 s and bat2 2.7 s after the camera
    /// stops, and holeMoved makes Lvl1Hole reposition itself.
    /// </summary>
    IEnumerator ChangeBG4()
    {
        yield return new WaitForSeconds(0.65f);
        nightBG4 = true;
        yield return new WaitForSeconds(0.25f);
        bat1.SetActive(true);
        yield return new WaitForSeconds(1.8f);
        bat2.SetActive(true);
        holeMoved = true;
    }

    /// <summary>
    /// bat3 and bat4 spawn 8 s into the 21 s scroll, so they arrive while the camera is still
    /// moving.
    /// </summary>
    IEnumerator CameraControl5()
    {
        fourthFightEnded = true;
        cameraRight = true;
        goArrow.SetActive(true);
        StartCoroutine(DisableGoArrow());
        StartCoroutine(SpawnFlyBats());
        yield return new WaitForSeconds(21f);
        cameraRight = false;
        StartFifthFight();
    }

    IEnumerator SpawnFlyBats()
    {
        yield return new WaitForSeconds(8f);
        bat3.SetActive(true);
        bat4.SetActive(true);
    }

    void StartFifthFight()
    {
        StartCoroutine(ChangeBG5());
        lancer3.SetActive(true);
        lancer4.SetActive(true);
        archer3.SetActive(true);
    }

    IEnumerator ChangeBG5()
    {
        yield return new WaitForSeconds(4f);
        nightBG5 = true;
    }

    IEnumerator CameraControl6()
    {
        fifthFightEnded = true;
        cameraRight = true;
        goArrow.SetActive(true);
        StartCoroutine(DisableGoArrow());
        yield return new WaitForSeconds(12f);
        cameraRight = false;
        // The speaker portrait follows player 1's character if player 1 is alive, and player 2's
        // otherwise. Character numbers 1 to 6 pick knightPort, barbPort, sorcPort, tinkPort,
        // rangerPort and thiefPort in turn; any other value leaves playerPort as it was.
        if (!gameObject.GetComponent<LevelController>().player1Dead)
        {
            if (GameObject.Find("MainMenuController").GetComponent<MainMenuController>().player1Char == 1)
            {
                playerPort = knightPort;
            }
            else if (GameObject.Find("MainMenuController").GetComponent<MainMenuController>().player1Char == 2)
            {
                playerPort = barbPort;
            }
            else if (GameObject.Find("MainMenuController").GetComponent<MainMenuController>().player1Char == 3)
            {
                playerPort = sorcPort;
            }
            else if (GameObject.Find("MainMenuController").GetComponent<MainMenuController>().player1Char == 4)
            {
                playerPort = tinkPort;
            }
            else if (GameObject.Find("MainMenuController").GetComponent<MainMenuController>().player1Char == 5)
            {
                playerPort = rangerPort;
            }
            else if (GameObject.Find("MainMenuController").GetComponent<MainMenuController>().player1Char == 6)
            {
                playerPort = thiefPort;
            }
        }
        else
        {
            if (GameObject.Find("MainMenuController").GetComponent<MainMenuController>().player2Char == 1)
            {
                playerPort = knightPort;
            }
            else if (GameObject.Find("MainMenuController").GetComponent<MainMenuController>().player2Char == 2)
            {
                playerPort = barbPort;
            }
            else if (GameObject.Find("MainMenuController").GetComponent<MainMenuController>().player2Char == 3)
            {
                playerPort = sorcPort;
            }
            else if (GameObject.Find("MainMenuController").GetComponent<MainMenuController>().player2Char == 4)
            {
                playerPort = tinkPort;
            }
            else if (GameObject.Find("MainMenuController").GetComponent<MainMenuController>().player2Char == 5)
            {
                playerPort = rangerPort;
            }
            else if (GameObject.Find("MainMenuController").GetComponent<MainMenuController>().player2Char == 6)
            {
                playerPort = thiefPort;
            }
        }
        yield return new WaitForSeconds(0.5f);
        // The HUDs and score are hidden while the dialogue runs. Each line gets 6 s (the last gets
        // 5 s), so typing plus EndChatText's 1.7 s ends before the next line starts.
        p1UI.SetActive(false);
        p2UI.SetActive(false);
        scoreBG.SetActive(false);
        scoreText1.SetActive(false);
        chatTextGO.SetActive(true);
        chatCanvas.SetActive(true);
        portrait.GetComponent<SpriteRenderer>().sprite = bossPort;
        StartCoroutine(AnimateChatText("What's this? Another hero to add\r\nto my pet collection?"));
        yield return new WaitForSeconds(6f);
        portrait.GetComponent<SpriteRenderer>().sprite = playerPort;
        StartCoroutine(AnimateChatText("I'm here for the stone, Necromancer!"));
        yield return new WaitForSeconds(6f);
        portrait.GetComponent<SpriteRenderer>().sprite = bossPort;
        StartCoroutine(AnimateChatText("Ha! Of course you are. So was my\r\nlatest pet."));
        yield return new WaitForSeconds(6f);
        StartCoroutine(AnimateChatText("Here... I'll introduce you."));
        yield return new WaitForSeconds(5f);
        // Only living players get their HUD back, and the dialogue box is cleared and hidden.
        startBoss = true;
        if (!gameObject.GetComponent<LevelController>().player1Dead)
        {
            p1UI.SetActive(true);
        }
        if (!gameObject.GetComponent<LevelController>().player2Dead)
        {
            p2UI.SetActive(true);
        }
        chatText.text = "";
        scoreBG.SetActive(true);
        scoreText1.SetActive(true);
        chatTextGO.SetActive(false);
        chatCanvas.SetActive(false);
        yield return new WaitForSeconds(2.5f);
        // The boss song and player control both wait 2.5 s after the dialogue closes.
        IntroloopPlayer.Instance.Play(bossSong);
        gameObject.GetComponent<LevelController>().playersStop = false;
    }

    IEnumerator EndLevel()
    {
        // Each point of combined health is worth 10; for example, HP of 30 and 20 gives 500.
        healthScore = (gameObject.GetComponent<LevelController>().player1HP + gameObject.GetComponent<LevelController>().player2HP) * 10;

        //Grade Calculation
        if (time <= 180)
        {
            timeScore = 1000;
        }
        else if (time <= 200)
        {
            timeScore = 750;
        }
        else if (time <= 225)
        {
            timeScore = 500;
        }
        else if (time <= 240)
        {
            timeScore = 250;
        }
        else if (time <= 255)
        {
            timeScore = 100;
        }
        else
        {
            timeScore = 0;
        }

        // Example: a current score of 2000, a health score of 500 and a time score of 750 give a
        // stageScore of 3250.
        stageScore = gameObject.GetComponent<LevelController>().currentScore + healthScore + timeScore;

        // The menu's running total is read for display first and then raised by stageScore.
        totalScore = GameObject.Find("MainMenuController").GetComponent<MainMenuController>().totalScore + stageScore;
        GameObject.Find("MainMenuController").GetComponent<MainMenuController>().totalScore = GameObject.Find("MainMenuController").GetComponent<MainMenuController>().totalScore + stageScore;
        // Set before the first yield, so FixedUpdate does not start EndLevel again.
        bossFightEnded = true;
        yield return new WaitForSeconds(1.25f);
        IntroloopPlayer.Instance.Stop();
        IntroloopPlayer.Instance.Play(victorySong);
        // The achievement is unlocked only when the Steam API has initialized; StoreStats sends
        // the change to Steam.
        if (SteamManager.Initialized)
        {
            // Achievements
            SteamUserStats.SetAchievement("ACH_NECRO");

            // indicate to Steam that some game state has changed
            SteamUserStats.StoreStats();
        }

        // Fades the story background in over five 0.15 s steps by tinting its material's alpha.
        storyTextBG.GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 0.2f);
        storyTextBG.SetActive(true);
        yield return new WaitForSeconds(0.15f);
        storyTextBG.GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 0.4f);
        yield return new WaitForSeconds(0.15f);
        storyTextBG.GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 0.6f);
        yield return new WaitForSeconds(0.15f);
        storyTextBG.GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 0.8f);
        yield return new WaitForSeconds(0.15f);
        storyTextBG.GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 1f);
        yield return new WaitForSeconds(0.15f);
        scoreText1.SetActive(false);
        stoneDestText.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        scoreText2.gameObject.SetActive(true);
        scoreText2.text = "SCORE: " + gameObject.GetComponent<LevelController>().currentScore;
        // One tick sound plays per revealed line, one line per second.
        audioController.GetComponent<AudioController>().UIScore1();
        yield return new WaitForSeconds(1f);
        audioController.GetComponent<AudioController>().UIScore1();
        healthScoreText.text = "HEALTH SCORE: " + healthScore;
        healthScoreText.gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);
        audioController.GetComponent<AudioController>().UIScore1();
        timeScoreText.text = "TIME SCORE: " + timeScore;
        timeScoreText.gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);
        audioController.GetComponent<AudioController>().UIScore1();
        stageTotalText.text = "STAGE TOTAL: " + stageScore;
        stageTotalText.gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);
        audioController.GetComponent<AudioController>().UIScore1();
        totalScoreText.text = "TOTAL SCORE: " + totalScore;
        totalScoreText.gameObject.SetActive(true);
        pressToCont.SetActive(true);
        // levelEnded is raised only after the last total and the continue prompt are shown.
        gameObject.GetComponent<LevelController>().levelEnded = true;
    }
}
