/*
 * Runs the scripted flow of one stage: after a short intro it pans the camera right between fixed
 * fight spots, switches on enemies on timers, plays a portrait dialogue before the boss, and then
 * scores the stage. Progress comes from the enemiesDead count on the LevelController attached to
 * the same object. FixedUpdate compares that count with fixed thresholds and starts the next stage
 * coroutine. Each stage coroutine sets its own ended flag before its first yield, so the next
 * physics step already sees the flag and does not start it again. Camera motion is only the
 * cameraRight, cameraDown and cameraUp flags, which the coroutines switch and LateUpdate applies
 * every frame. Scores go back to the MainMenuController found by name and to PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using E7.Introloop;

public class Lvl7Cam : MonoBehaviour
{
    /// <summary>
    /// The stage coroutines only switch these objects on with SetActive(true) and never create or
    /// position them, so where each enemy appears depends on where it sits in the scene.
    /// audioController must carry an AudioController, which EndLevel uses for the score tick sound.
    /// </summary>
    public GameObject boss, devilMage1, archer1, lancer1, lancer2, bat1, viking1, devilMage2, runDevil1, bat2,
                    skelWarrior1, patDevil1, lancer3, viking2, lancer4, skelWarrior2, archer2, viking3,
                    devilMage3, devilMage4, viking4, bat3, runDevil2, bat4, devilMage5, devilMage6,
                    lancer5, lancer6, viking5, endPatDevil, audioController;

    /// <summary>
    /// All three are played through IntroloopPlayer.Instance. lvl7Song plays when the stage starts,
    /// bossSong when the pre-boss dialogue ends, and victorySong in EndLevel after playback is
    /// stopped.
    /// </summary>
    public IntroloopAudio lvl7Song, victorySong, bossSong;

    /// <summary>
    /// CameraControl8 copies one of the first six sprites into playerPort according to the speaking
    /// player's character number. If that number is outside 1 to 6, playerPort keeps its inspector
    /// value.
    /// </summary>
    public Sprite barbPort, knightPort, sorcPort, tinkPort, rangerPort, thiefPort, bossPort, playerPort;
    public GameObject p1UI, p2UI;

    public GameObject portrait;
    public GameObject chatTextGO;
    public GameObject chatCanvas;
    public Text chatText;
    /// <summary>
    /// EndChatText sets chatTextDone 1.7 s after a chat line's last character is started, and
    /// chatTextNumber counts finished chat lines starting from 1.
    /// </summary>
    private bool chatTextDone = false;
    private int chatTextNumber = 1;

    public GameObject goArrow;

    public bool cameraPaused;
    /// <summary>
    /// LateUpdate reads these every frame. More than one can be true at once, and their moves then
    /// add together.
    /// </summary>
    public bool cameraRight, cameraDown, cameraUp;
    /// <summary>
    /// There is one flag per stage transition. Each is set at the top of the coroutine it guards,
    /// so FixedUpdate starts that coroutine only once.
    /// </summary>
    private bool firstFightEnded, secondFightEnded, thirdFightEnded, fourthFightEnded,
                 fifthFightEnded, sixthFightEnded, seventhFightEnded, bossFightEnded;

    public bool moveScore;

    public GameObject storyTextBG;
    public Text storyText;
    public GameObject holdToSkip;
    /// <summary>
    /// AnimateText and AnimateChatText share str as the partly typed line, and each resets it to
    /// empty before typing.
    /// </summary>
    string str;
    /// <summary>
    /// EndText sets textDone and advances textNumber after a story line finishes typing.
    /// </summary>
    bool textDone;
    int  textNumber = 1;

    public GameObject pressToCont;
    public GameObject scoreText1;
    public Text scoreText2, healthScoreText, timeScoreText, stageTotalText, totalScoreText, stoneDestText;
    public GameObject scoreBG;
    /// <summary>
    /// time holds whole seconds counted by Timer since the stage started moving. EndLevel fills in
    /// the other four.
    /// </summary>
    int time, healthScore, timeScore, stageScore, totalScore;

    float speed = 1f;
    private Vector3 velocity = Vector3.zero;

    bool stopMove, endStarted = false, storySkipped = false;
    Vector3 targetPosition;
    public GameObject player1;
    public GameObject player2;

    /// <summary>
    /// Set true when the pre-boss dialogue in CameraControl8 finishes, at the same moment the boss
    /// music starts.
    /// </summary>
    public bool bossGo;

    /// <summary>
    /// Start overwrites any inspector value with a lookup of the object named MainMenuController.
    /// EndLevel reads and writes scores on its MainMenuController component.
    /// </summary>
    public GameObject mainMenu;
    
    // Start is called before the first frame update
    void Start()
    {
        mainMenu = GameObject.Find("MainMenuController");
        gameObject.GetComponent<LevelController>().playersStop = true;
        cameraPaused = true;
        stopMove = true;
        gameObject.GetComponent<LevelController>().storyActive = true;
        StartCoroutine(StartLevel());
    }

    void FixedUpdate()
    {
        // storySkipped latches, so the skip setup starts once even though skipStory stays true.
        if (gameObject.GetComponent<LevelController>().skipStory && !storySkipped)
        {
            storySkipped = true;
            StartCoroutine(StorySkipStart());
        }

        // endStarted latches, so LoadScene is called once. The next scene is the one after this in
        // build order, so the build settings list must keep that order.
        if (gameObject.GetComponent<LevelController>().startEndScene && !endStarted)
        {
            endStarted = true;
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }

        // Thresholds are cumulative kill counts: 3, 6, 11, 14, 17, 20, 22 and 23. If the count
        // passes several unflagged thresholds before a step, each matching coroutine starts in
        // that same step.
        if (gameObject.GetComponent<LevelController>().players == 1)
        {
            if (gameObject.GetComponent<LevelController>().enemiesDead >= 3 && !firstFightEnded)
            {
                StartCoroutine(CameraControl2());
            }
            if (gameObject.GetComponent<LevelController>().enemiesDead >= 6 && !secondFightEnded)
            {
                StartCoroutine(CameraControl3());
            }
            if (gameObject.GetComponent<LevelController>().enemiesDead >= 11 && !thirdFightEnded)
            {
                StartCoroutine(CameraControl4());
            }
            if (gameObject.GetComponent<LevelController>().enemiesDead >= 14 && !fourthFightEnded)
            {
                StartCoroutine(CameraControl5());
            }
            if (gameObject.GetComponent<LevelController>().enemiesDead >= 17 && !fifthFightEnded)
            {
                StartCoroutine(CameraControl6());
            }
            if (gameObject.GetComponent<LevelController>().enemiesDead >= 20 && !sixthFightEnded)
            {
                StartCoroutine(CameraControl7());
            }
            if (gameObject.GetComponent<LevelController>().enemiesDead >= 22 && !seventhFightEnded)
            {
                StartCoroutine(CameraControl8());
            }
            // The 23rd death ends the level, and EndLevel sets bossFightEnded before doing
            // anything else.
            if (gameObject.GetComponent<LevelController>().enemiesDead >= 23 && !bossFightEnded)
            {
                StartCoroutine(EndLevel());
            }
        }
        else
        {
            if (gameObject.GetComponent<LevelController>().enemiesDead >= 3 && !firstFightEnded)
            {
                StartCoroutine(CameraControl2());
            }
            if (gameObject.GetComponent<LevelController>().enemiesDead >= 6 && !secondFightEnded)
            {
                StartCoroutine(CameraControl3());
            }
            if (gameObject.GetComponent<LevelController>().enemiesDead >= 11 && !thirdFightEnded)
            {
                StartCoroutine(CameraControl4());
            }
            if (gameObject.GetComponent<LevelController>().enemiesDead >= 14 && !fourthFightEnded)
            {
                StartCoroutine(CameraControl5());
            }
            if (gameObject.GetComponent<LevelController>().enemiesDead >= 17 && !fifthFightEnded)
            {
                StartCoroutine(CameraControl6());
            }
            if (gameObject.GetComponent<LevelController>().enemiesDead >= 20 && !sixthFightEnded)
            {
                StartCoroutine(CameraControl7());
            }
            if (gameObject.GetComponent<LevelController>().enemiesDead >= 22 && !seventhFightEnded)
            {
                StartCoroutine(CameraControl8());
            }
            if (gameObject.GetComponent<LevelController>().enemiesDead >= 23 && !bossFightEnded)
            {
                StartCoroutine(EndLevel());
            }
        }
    }
    
    /// <summary>
    /// Each active flag moves the camera 1.2 units per second along its own local axis through
    /// Translate. For example, a 24 s rightward pan moves it about 28.8 units, with the exact
    /// distance depending on frame timing.
    /// </summary>
    void LateUpdate()
    {
        if (cameraRight)
        {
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

    /// <summary>
    /// Queues a story line into storyText through AnimateText, which types nothing once skipStory
    /// is set.
    /// </summary>
    void ChangeTextString2 ()
        {
            StartCoroutine(AnimateText("Normally filled with signs of life it now sits\r\n still and eerily quiet."));
        }

    void ChangeTextString3 ()
        {
            StartCoroutine(AnimateText("You must be getting close."));
        }

    /// <summary>
    /// Types strComplete into storyText one character every 0.125 s. When the last character is
    /// about to be added, it starts EndText. Example: "You must be getting close." has 26
    /// characters, so the last one appears at 3.125 s and textDone is set at about 4.825 s. If
    /// skipStory is already true, nothing is typed and EndText never runs.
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
                        StartCoroutine ("EndText");
                    }

                    str += strComplete[i++];
                    storyText.text = str;

                    yield return new WaitForSeconds(.125f);
                }
            }
        }

    IEnumerator EndText()
    {
        yield return new WaitForSeconds(1.7f);
        textDone = true;
        textNumber++;
    }

    /// <summary>
    /// Hides the arrow 4.6 s after a stage coroutine shows it. Every pan that shows the arrow lasts
    /// 14 s or more, so the arrow is gone well before the camera stops.
    /// </summary>
    IEnumerator DisableGoArrow()
    {
        yield return new WaitForSeconds(4.6f);
        goArrow.SetActive(false);
    }

    /// <summary>
    /// Types at 0.05 s per character and has no skip check, so the pre-boss dialogue always plays.
    /// The 30-character opening line, for example, finishes at 1.45 s, well inside the 6 s wait
    /// that follows it.
    /// </summary>
    IEnumerator AnimateChatText(string strComplete)
    {
        int i = 0;
        str = "";
        while (i < strComplete.Length)
        {
            if (i == strComplete.Length - 1)
            {
                StartCoroutine("EndChatText");
            }

            str += strComplete[i++];
            chatText.text = str;

            yield return new WaitForSeconds(.05f);
        }
    }

    IEnumerator EndChatText()
    {
        yield return new WaitForSeconds(1.7f);
        chatTextDone = true;
        chatTextNumber++;
    }

    /// <summary>
    /// Adds one to time each second and restarts itself, so the count keeps running through the
    /// boss fight. EndLevel reads it at the moment the 23rd death is seen.
    /// </summary>
    IEnumerator Timer()
    {
        yield return new WaitForSeconds(1f);
        time++;
        StartCoroutine("Timer");
    }


    /// <summary>
    /// Once a skip is requested, waits 0.25 s and then runs the same setup as StartLevel. It plays
    /// the stage song, shows living players, hides the story UI, and starts the pan, the timer and
    /// the first camera stage.
    /// </summary>
    IEnumerator StorySkipStart()
    {
        yield return new WaitForSeconds(0.25f);
        IntroloopPlayer.Instance.Play(lvl7Song);
        holdToSkip.SetActive(false);
        if (!gameObject.GetComponent<LevelController>().player1Dead)
        {
            player1.SetActive(true);
        }
        if (!gameObject.GetComponent<LevelController>().player2Dead)
        {
            player2.SetActive(true);
        }
        gameObject.GetComponent<LevelController>().storyActive = false;
        storyText.gameObject.SetActive(false);
        storyTextBG.SetActive(false);
        cameraRight = true;
        StartCoroutine("Timer");
        stopMove = false;
        StartCoroutine(CameraControl());
    }

    /// <summary>
    /// After 0.35 s, performs the setup only if skipStory is still false; if it is true,
    /// StorySkipStart does the work instead. The dead flags keep a player that LevelController
    /// marks dead hidden.
    /// </summary>
    IEnumerator StartLevel()
    {
        yield return new WaitForSeconds(0.35f);
        if (!gameObject.GetComponent<LevelController>().skipStory)
        {
            IntroloopPlayer.Instance.Play(lvl7Song);
            holdToSkip.SetActive(false);
            if (!gameObject.GetComponent<LevelController>().player1Dead)
            {
                player1.SetActive(true);
            }
            if (!gameObject.GetComponent<LevelController>().player2Dead)
            {
                player2.SetActive(true);
            }

            gameObject.GetComponent<LevelController>().storyActive = false;
            storyText.gameObject.SetActive(false);
            storyTextBG.SetActive(false);
            cameraRight = true;
            StartCoroutine("Timer");
            stopMove = false;
            
            StartCoroutine(CameraControl());
        }
    }

    /// <summary>
    /// Activates the boss at once, then pans right for 4.5 s (about 5.4 units) before the first two
    /// enemies are switched on.
    /// </summary>
    IEnumerator CameraControl()
    {
        boss.SetActive(true);
        yield return new WaitForSeconds(4.5f);
        cameraRight = false;
        StartFirstFight();
    }

    void StartFirstFight()
    {
        archer1.SetActive(true);
        devilMage1.SetActive(true);
    }

    /// <summary>
    /// After 3 deaths, shows the arrow and pans right for 24 s while ExtraSpawns1 adds enemies
    /// along the way. Then the camera stops and the second fight begins.
    /// </summary>
    IEnumerator CameraControl2()
    {
        firstFightEnded = true;
        cameraRight = true;
        goArrow.SetActive(true);
        StartCoroutine(DisableGoArrow());
        StartCoroutine("ExtraSpawns1");
        yield return new WaitForSeconds(24f);
        cameraRight = false;
        StartSecondFight();
    }

    /// <summary>
    /// The waits add up, so bat1 appears at 8 s into the pan, lancer2 at 16 s and devilMage2 at
    /// 22.5 s.
    /// </summary>
    IEnumerator ExtraSpawns1()
    {
        yield return new WaitForSeconds(8f);
        bat1.SetActive(true);
        yield return new WaitForSeconds(8f);
        lancer2.SetActive(true);
        yield return new WaitForSeconds(6.5f);
        devilMage2.SetActive(true);
    }

    void StartSecondFight()
    {
        viking1.SetActive(true);
    }

    /// <summary>
    /// After 6 deaths, the camera pans for 21 s before the third fight.
    /// </summary>
    IEnumerator CameraControl3()
    {
        secondFightEnded = true;
        cameraRight = true;
        goArrow.SetActive(true);
        StartCoroutine("ExtraSpawns2");
        StartCoroutine(DisableGoArrow());
        yield return new WaitForSeconds(21f);
        cameraRight = false;
        StartThirdFight();
    }

    /// <summary>
    /// Cumulative times into the pan: runDevil1 at 1.5 s, bat2 at 3.5 s, skelWarrior1 at 13.75 s
    /// and patDevil1 at 16.25 s.
    /// </summary>
    IEnumerator ExtraSpawns2()
    {
        yield return new WaitForSeconds(1.5f);
        runDevil1.SetActive(true);
        yield return new WaitForSeconds(2f);
        bat2.SetActive(true);
        yield return new WaitForSeconds(10.25f);
        skelWarrior1.SetActive(true);
        yield return new WaitForSeconds(2.5f);
        patDevil1.SetActive(true);
    }

    /// <summary>
    /// Two enemies appear together, and lancer4 follows 7 s later through ExtraLancer1.
    /// </summary>
    void StartThirdFight()
    {
        lancer3.SetActive(true);
        viking2.SetActive(true);
        StartCoroutine("ExtraLancer1");
    }

    IEnumerator ExtraLancer1()
    {
        yield return new WaitForSeconds(7f);
        lancer4.SetActive(true);
    }

    /// <summary>
    /// After 11 deaths, pans for 14 s. skelWarrior2 appears at 12.25 s, just before the camera
    /// stops.
    /// </summary>
    IEnumerator CameraControl4()
    {
        thirdFightEnded = true;
        cameraRight = true;
        goArrow.SetActive(true);
        StartCoroutine("ExtraWar1");
        StartCoroutine(DisableGoArrow());
        yield return new WaitForSeconds(14f);
        cameraRight = false;
        StartFourthFight();
    }

    IEnumerator ExtraWar1()
    {
        yield return new WaitForSeconds(12.25f);
        skelWarrior2.SetActive(true);
    }

    void StartFourthFight()
    {
        
        viking3.SetActive(true);
        archer2.SetActive(true);
    }

    /// <summary>
    /// After 14 deaths, pans for 17 s. ExtraMage1 adds bat3 at 1 s and devilMage3 at 15 s into the
    /// pan.
    /// </summary>
    IEnumerator CameraControl5()
    {
        fourthFightEnded = true;
        cameraRight = true;
        goArrow.SetActive(true);
        StartCoroutine("ExtraMage1");
        StartCoroutine(DisableGoArrow());
        yield return new WaitForSeconds(17f);
        cameraRight = false;
        StartFifthFight();
    }

    IEnumerator ExtraMage1()
    {
        yield return new WaitForSeconds(1);
        bat3.SetActive(true);
        yield return new WaitForSeconds(14f);
        devilMage3.SetActive(true);
    }

    void StartFifthFight()
    {
        devilMage4.SetActive(true);
        viking4.SetActive(true);
    }

    /// <summary>
    /// After 17 deaths, pans for 18.53 s, with bat4 at 1.1 s and runDevil2 at 1.95 s. The sixth
    /// fight is itself a coroutine so that its third enemy can follow 0.85 s later.
    /// </summary>
    IEnumerator CameraControl6()
    {
        fifthFightEnded = true;
        cameraRight = true;
        goArrow.SetActive(true);
        StartCoroutine(DisableGoArrow());
        StartCoroutine("ExtraSpawns3");
        yield return new WaitForSeconds(18.53f);
        cameraRight = false;
        StartCoroutine(StartSixthFight());
    }

    IEnumerator ExtraSpawns3()
    {
        yield return new WaitForSeconds(1.1f);
        bat4.SetActive(true);
        yield return new WaitForSeconds(.85f);
        runDevil2.SetActive(true);
    }

    IEnumerator StartSixthFight()
    {
        viking5.SetActive(true);
        devilMage5.SetActive(true);
        yield return new WaitForSeconds(.85f);
        devilMage6.SetActive(true);
    }

    /// <summary>
    /// After 20 deaths the camera stays where it is, and two lancers join 0.25 s later. Reaching 22
    /// deaths leads on to CameraControl8.
    /// </summary>
    IEnumerator CameraControl7()
    {
        sixthFightEnded = true;
        yield return new WaitForSeconds(.25f);
        lancer5.SetActive(true);
        lancer6.SetActive(true);
    }

    /// <summary>
    /// CameraControl8 starts this, so endPatDevil appears 9.75 s into its 33.85 s pan.
    /// </summary>
    IEnumerator SpawnEndDevil()
    {
        yield return new WaitForSeconds(9.75f);
        endPatDevil.SetActive(true);
    }
    /// <summary>
    /// After 22 deaths, runs the longest pan (33.85 s, about 40.6 units), then a pre-boss dialogue
    /// of about 31 s, and then opens the boss fight.
    /// </summary>
    IEnumerator CameraControl8()
    {
        seventhFightEnded = true;
        cameraRight = true;
        goArrow.SetActive(true);
        StartCoroutine(DisableGoArrow());
        StartCoroutine(SpawnEndDevil());
        yield return new WaitForSeconds(33.85f);
        cameraRight = false;

        // Player 1's character speaks unless player 1 is dead, in which case player 2's is used.
        // Numbers 1 to 6 select knightPort, barbPort, sorcPort, tinkPort, rangerPort and thiefPort
        // in that order.
        if(!gameObject.GetComponent<LevelController>().player1Dead)
        {
            if(GameObject.Find("MainMenuController").GetComponent<MainMenuController>().player1Char == 1)
            {
                playerPort = knightPort;
            }
            else if(GameObject.Find("MainMenuController").GetComponent<MainMenuController>().player1Char == 2)
            {
                playerPort = barbPort;
            }
            else if(GameObject.Find("MainMenuController").GetComponent<MainMenuController>().player1Char == 3)
            {
                playerPort = sorcPort;
            }
            else if(GameObject.Find("MainMenuController").GetComponent<MainMenuController>().player1Char == 4)
            {
                playerPort = tinkPort;
            }
            else if(GameObject.Find("MainMenuController").GetComponent<MainMenuController>().player1Char == 5)
            {
                playerPort = rangerPort;
            }
            else if(GameObject.Find("MainMenuController").GetComponent<MainMenuController>().player1Char == 6)
            {
                playerPort = thiefPort;
            }
        }
        else
        {
            if(GameObject.Find("MainMenuController").GetComponent<MainMenuController>().player2Char == 1)
            {
                playerPort = knightPort;
            }
            else if(GameObject.Find("MainMenuController").GetComponent<MainMenuController>().player2Char == 2)
            {
                playerPort = barbPort;
            }
            else if(GameObject.Find("MainMenuController").GetComponent<MainMenuController>().player2Char == 3)
            {
                playerPort = sorcPort;
            }
            else if(GameObject.Find("MainMenuController").GetComponent<MainMenuController>().player2Char == 4)
            {
                playerPort = tinkPort;
            }
            else if(GameObject.Find("MainMenuController").GetComponent<MainMenuController>().player2Char == 5)
            {
                playerPort = rangerPort;
            }
            else if(GameObject.Find("MainMenuController").GetComponent<MainMenuController>().player2Char == 6)
            {
                playerPort = thiefPort;
            }
        }

        // The player HUDs and score display are hidden while the chat canvas is up and restored
        // after the last line.
        yield return new WaitForSeconds(.5f);
        p1UI.SetActive(false);
        p2UI.SetActive(false);
        scoreBG.SetActive(false);
        scoreText1.SetActive(false);

        chatTextGO.SetActive(true);
        chatCanvas.SetActive(true);
        portrait.GetComponent<SpriteRenderer>().sprite = bossPort;

        StartCoroutine(AnimateChatText("Ah, so you've finally arrived!"));

        yield return new WaitForSeconds(6f);
        portrait.GetComponent<SpriteRenderer>().sprite = playerPort;

        // The wording is plural when both players are alive and singular otherwise. The same rule
        // is used again for the boss's reply.
        if(!gameObject.GetComponent<LevelController>().player1Dead && !gameObject.GetComponent<LevelController>().player2Dead)
        {
            StartCoroutine(AnimateChatText("I wouldn't be so excited. You\r\nknow why we're here."));
        }
        else
        {
            StartCoroutine(AnimateChatText("I wouldn't be so excited. You\r\nknow why I'm here."));
        }

        yield return new WaitForSeconds(6f);

        StartCoroutine(AnimateChatText("The stones have been destroyed.\r\nThere will be no coming back for\r\nyou this time."));

        yield return new WaitForSeconds(7f);
        portrait.GetComponent<SpriteRenderer>().sprite = bossPort;

        if(!gameObject.GetComponent<LevelController>().player1Dead && !gameObject.GetComponent<LevelController>().player2Dead)
        {
            StartCoroutine(AnimateChatText("Ha ha! I don't need those rocks!\r\nI won't be defeated by such weak\r\nmortals!"));
        }
        else
        {
            StartCoroutine(AnimateChatText("Ha ha! I don't need those rocks!\r\nI won't be defeated by such a\r\nweak mortal!"));
        }

        yield return new WaitForSeconds(7f);
        StartCoroutine(AnimateChatText("Let us end this!"));

        yield return new WaitForSeconds(4.5f);

        // Only living players' HUDs come back. chatText is cleared so the next chat starts from
        // empty.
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

        // This is the only place this script clears LevelController.playersStop since Start set
        // it. It happens together with bossGo and the boss music.
        bossGo = true;
        IntroloopPlayer.Instance.Play(bossSong);
        gameObject.GetComponent<LevelController>().playersStop = false;
        
    }

    void StartBossFight()
    {
    }

    /// <summary>
    /// Scores the stage: the health score is combined HP times 10, the time score comes from bands
    /// of the Timer count, and stageScore adds LevelController's currentScore. Example: HP of 60
    /// and 40 gives 1000; time 350 falls in the 341–365 band for 500; with currentScore 3000 the
    /// stage total is 4500, which is added to the running total from MainMenuController.
    /// </summary>
    IEnumerator EndLevel()
    {
        bossFightEnded = true;

        healthScore = (gameObject.GetComponent<LevelController>().player1HP + gameObject.GetComponent<LevelController>().player2HP) * 10;

        // Bands: up to 320 s gives 1000, up to 340 gives 750, up to 365 gives 500, up to 385 gives
        // 250, up to 410 gives 100, and anything longer gives 0.
        if (time <= 320)
        {
            timeScore = 1000;
        }
        else if (time <= 340)
        {
            timeScore = 750;
        }
        else if (time <= 365)
        {
            timeScore = 500;
        }
        else if (time <= 385)
        {
            timeScore = 250;
        }
        else if (time <= 410)
        {
            timeScore = 100;
        }
        else
        {
            timeScore = 0;
        }

        stageScore = gameObject.GetComponent<LevelController>().currentScore + healthScore + timeScore;
        totalScore = mainMenu.GetComponent<MainMenuController>().totalScore + stageScore;

        yield return new WaitForSeconds(.75f);

        IntroloopPlayer.Instance.Stop();
        IntroloopPlayer.Instance.Play(victorySong);

        // The achievement is set only when SteamManager reports the Steam API initialized, and
        // StoreStats sends it to Steam.
        if (SteamManager.Initialized)
        {
            SteamUserStats.SetAchievement("ACH_REV");
            SteamUserStats.StoreStats();
        }

        // Fades storyTextBG in over the stage by raising alpha from 0.2 to 1.0 in steps of 0.2
        // every 0.15 s, before the results text appears.
        storyTextBG.GetComponent<SpriteRenderer>().material.color = new Color(1,1,1,.2f);
        storyTextBG.SetActive(true);

        yield return new WaitForSeconds(.15f);
        storyTextBG.GetComponent<SpriteRenderer>().material.color = new Color(1,1,1,.4f);

        yield return new WaitForSeconds(.15f);
        storyTextBG.GetComponent<SpriteRenderer>().material.color = new Color(1,1,1,.6f);

        yield return new WaitForSeconds(.15f);
        storyTextBG.GetComponent<SpriteRenderer>().material.color = new Color(1,1,1,.8f);

        yield return new WaitForSeconds(.15f);
        storyTextBG.GetComponent<SpriteRenderer>().material.color = new Color(1,1,1,1);

        yield return new WaitForSeconds(.15f);

        scoreText1.SetActive(false);
        stoneDestText.gameObject.SetActive(true);

        yield return new WaitForSeconds(.5f);

        // The running total is written back before the high score check. It is compared with
        // p2HighScore in multiplayer and p1HighScore otherwise, and a new best goes to the
        // matching PlayerPrefs key, which Save then writes to disk.
        mainMenu.GetComponent<MainMenuController>().totalScore = totalScore;

        if(mainMenu.GetComponent<MainMenuController>().multiplayer)
        {
            if(mainMenu.GetComponent<MainMenuController>().totalScore > mainMenu.GetComponent<MainMenuController>().p2HighScore)
            {
                PlayerPrefs.SetInt("p2Score", mainMenu.GetComponent<MainMenuController>().totalScore);
            }
        }
        else
        {
            if(mainMenu.GetComponent<MainMenuController>().totalScore > mainMenu.GetComponent<MainMenuController>().p1HighScore)
            {
                PlayerPrefs.SetInt("p1Score", mainMenu.GetComponent<MainMenuController>().totalScore);
            }
        }
        
        PlayerPrefs.Save();
        // Result lines appear one per second, each with the UIScore1 sound. All values were
        // computed at the top, so this part only formats them.
        scoreText2.gameObject.SetActive(true);
        scoreText2.text = "SCORE: " + gameObject.GetComponent<LevelController>().currentScore;
        audioController.GetComponent<AudioController>().UIScore1();
        yield return new WaitForSeconds(1);

        audioController.GetComponent<AudioController>().UIScore1();
        healthScoreText.text = "HEALTH SCORE: " + healthScore;
        healthScoreText.gameObject.SetActive(true);
        yield return new WaitForSeconds(1);

        audioController.GetComponent<AudioController>().UIScore1();
        timeScoreText.text = "TIME SCORE: " + timeScore;
        timeScoreText.gameObject.SetActive(true);
        yield return new WaitForSeconds(1);

        audioController.GetComponent<AudioController>().UIScore1();
        stageTotalText.text = "STAGE TOTAL: " + stageScore;
        stageTotalText.gameObject.SetActive(true);
        yield return new WaitForSeconds(1);

        audioController.GetComponent<AudioController>().UIScore1();
        totalScoreText.text = "TOTAL SCORE: " + totalScore;
        totalScoreText.gameObject.SetActive(true);

        // levelEnded is set last, after all results are visible. The scene change itself waits for
        // LevelController's startEndScene flag, which FixedUpdate checks.
        pressToCont.SetActive(true);
        gameObject.GetComponent<LevelController>().levelEnded = true;
    }
}
