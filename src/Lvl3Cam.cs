/*
 * Runs the third level as a timed script: a story intro fades in, then the camera scrolls right in
 * stages and pauses for each fight, and a boss dialogue and an end-of-level score tally follow.
 * FixedUpdate polls a LevelController on the same object each tick and starts the matching
 * coroutine once, using its enemiesDead count and its skip, end and stone flags. Each camera stage
 * sets cameraRight, which LateUpdate turns into movement. The stage then waits a fixed time,
 * clears the flag and activates the next enemy pair. Either StartLevel's 26-second wait or
 * StorySkipStart ends the intro with the same setup and then starts CameraControl. EndLevel
 * computes the health, time and stage scores, adds the stage score to MainMenuController's running
 * total and reveals the tally line by line.
 */
using System.Collections;
using System.Collections.Generic;
using E7.Introloop;
using Rewired;
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Lvl3Cam : MonoBehaviour
{
    public GameObject audioController;

    public IntroloopAudio lvl3Song;
    public IntroloopAudio victorySong;
    public IntroloopAudio bossSong;

    public Sprite barbPort;
    public Sprite knightPort;
    public Sprite sorcPort;
    public Sprite tinkPort;
    public Sprite rangerPort;
    public Sprite thiefPort;
    public Sprite bossPort;
    public Sprite playerPort;

    public GameObject p1UI;
    public GameObject p2UI;

    public GameObject portrait;
    public GameObject chatTextGO;
    public GameObject chatCanvas;

    public Text chatText;
    /// <summary>
    /// EndChatText sets this about 1.7 seconds after the last chat character is queued and advances
    /// chatTextNumber, which starts at 1.
    /// </summary>
    private bool chatTextDone = false;
    private int chatTextNumber = 1;

    public GameObject goArrow;

    /// <summary>
    /// The StartXFight methods activate these in pairs, and the delayed spawn coroutines activate
    /// some singly during scrolls. boss and endLancer are activated together at the very start of
    /// CameraControl.
    /// </summary>
    public GameObject lancer1, warrior1, warrior4, archer1, archer2, viking1, patLancer1, viking2, lancer4, warrior2, archer3, archer4, archer5, warrior3, lancer3, endLancer, boss;

    public bool cameraPaused;
    /// <summary>
    /// LateUpdate moves the camera 1.2 units per second along each direction whose flag is set. The
    /// flags are checked independently, so setting right and up together gives a diagonal move.
    /// </summary>
    public bool cameraRight, cameraDown, cameraUp;
    /// <summary>
    /// Each flag is the first thing its coroutine sets. The FixedUpdate checks test these flags, so
    /// each stage starts at most once.
    /// </summary>
    private bool firstFightEnded, secondFightEnded, thirdFightEnded, fourthFightEnded, fifthFightEnded, bossFightEnded;

    public bool moveScore;

    public GameObject storyTextBG;
    public Text storyText;
    public GameObject holdToSkip;
    /// <summary>
    /// Both typing coroutines build their partial text in this one field and reset it to empty when
    /// they begin.
    /// </summary>
    private string str;
    private bool textDone;
    private int textNumber = 1;

    public GameObject pressToCont;

    public GameObject scoreText1;
    public Text scoreText2, healthScoreText, timeScoreText, stageTotalText, totalScoreText, stoneDestText;
    public GameObject scoreBG;

    /// <summary>
    /// Whole seconds counted by Timer from the moment gameplay starts. EndLevel maps this count to
    /// timeScore.
    /// </summary>
    private int time;
    private int healthScore, timeScore, stageScore, totalScore;

    private bool stopMove;
    private bool endStarted;
    private bool storySkipped;
    private float speed = 1f;
    private Vector3 velocity = Vector3.zero;
    private Vector3 targetPosition;
    /// <summary>
    /// Set only at the very end of the boss dialogue in CameraControl6, after the HUD and boss
    /// music are restored.
    /// </summary>
    public bool reaperGo;
    public bool startReaperFight;
    public bool rezSkel;
    public GameObject player1, player2;

    // Start is called before the first frame update
    void Start()
    {
        // Players are held and storyActive is raised while the intro plays. StartLevel and
        // StartStory run side by side: one waits out the intro, the other shows the three story
        // lines.
        gameObject.GetComponent<LevelController>().playersStop = true;
        cameraPaused = true;
        stopMove = true;
        // The text starts fully transparent, so the first line stays hidden until FadeStoryText
        // ramps its alpha up.
        storyText.color = new Color(1, 1, 1, 0);
        StartCoroutine(StartLevel());
        StartCoroutine(StartStory());
        gameObject.GetComponent<LevelController>().storyActive = true;
    }

    private void FixedUpdate()
    {
        if (gameObject.GetComponent<LevelController>().skipStory && !storySkipped)
        {
            storySkipped = true;
            // storySkipped latches, so the skip sequence starts once even though skipStory stays
            // true on later ticks.
            StartCoroutine(StorySkipStart());
        }

        if (gameObject.GetComponent<LevelController>().startEndScene && !endStarted)
        {
            endStarted = true;
            // endStarted latches so the load is requested once. The next scene is the one after
            // this in build order, for example build index 3 leads to 4.
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }

        // Each threshold fires on the first FixedUpdate where enemiesDead has reached it. Each
        // CameraControl coroutine sets its own Ended flag before its first yield. StartCoroutine
        // runs that far at once, so later ticks cannot start it again.
        if (gameObject.GetComponent<LevelController>().players == 1)
        {
            if (gameObject.GetComponent<LevelController>().enemiesDead >= 2 && !firstFightEnded)
            {
                StartCoroutine(CameraControl2());
            }
            if (gameObject.GetComponent<LevelController>().enemiesDead >= 4 && !secondFightEnded)
            {
                StartCoroutine(CameraControl3());
            }
            if (gameObject.GetComponent<LevelController>().enemiesDead >= 6 && !thirdFightEnded)
            {
                StartCoroutine(CameraControl4());
            }
            if (gameObject.GetComponent<LevelController>().enemiesDead >= 8 && !fourthFightEnded)
            {
                StartCoroutine(CameraControl5());
            }
            if (gameObject.GetComponent<LevelController>().enemiesDead >= 10 && !fifthFightEnded)
            {
                StartCoroutine(CameraControl6());
            }
            // EndLevel sets bossFightEnded before its first yield, so the tally starts only once
            // after the stone is destroyed.
            if (gameObject.GetComponent<LevelController>().stoneDestroyed && !bossFightEnded)
            {
                StartCoroutine(EndLevel());
            }
        }
        else
        {
            if (gameObject.GetComponent<LevelController>().enemiesDead >= 2 && !firstFightEnded)
            {
                StartCoroutine(CameraControl2());
            }
            if (gameObject.GetComponent<LevelController>().enemiesDead >= 4 && !secondFightEnded)
            {
                StartCoroutine(CameraControl3());
            }
            if (gameObject.GetComponent<LevelController>().enemiesDead >= 6 && !thirdFightEnded)
            {
                StartCoroutine(CameraControl4());
            }
            if (gameObject.GetComponent<LevelController>().enemiesDead >= 8 && !fourthFightEnded)
            {
                StartCoroutine(CameraControl5());
            }
            if (gameObject.GetComponent<LevelController>().enemiesDead >= 10 && !fifthFightEnded)
            {
                StartCoroutine(CameraControl6());
            }
            if (gameObject.GetComponent<LevelController>().stoneDestroyed && !bossFightEnded)
            {
                StartCoroutine(EndLevel());
            }
        }
    }

    private void LateUpdate()
    {
        if (cameraRight)
        {
            // Scaling by Time.deltaTime makes the speed 1.2 units per second at any frame rate.
            // Running in LateUpdate moves the camera after that frame's Update calls.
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

    private void ChangeTextString2()
    {
        StartCoroutine(AnimateText("Normally filled with signs of life it\r\nnow sits still and eerily quiet."));
    }

    private void ChangeTextString3()
    {
        StartCoroutine(AnimateText("You must be getting close."));
    }

    /// <summary>
    /// Reveals one character every 0.125 seconds, so "You must be getting close." (26 characters)
    /// takes 3.25 seconds. When skipStory is set, nothing is typed.
    /// </summary>
    IEnumerator AnimateText(string strComplete)
    {
        if (!gameObject.GetComponent<LevelController>().skipStory)
        {
            int i = 0;

            str = "";
            while (i < strComplete.Length)
            {
                // EndText is started as the last character is appended, so textDone follows about
                // 1.7 seconds after the final character appears.
                if (i == strComplete.Length - 1)
                {
                    StartCoroutine(EndText());
                }
                str += strComplete[i++];
                storyText.text = str;
                yield return new WaitForSeconds(0.125f);
            }
        }
    }

    IEnumerator EndText()
    {
        yield return new WaitForSeconds(1.7f);
        textDone = true;
        textNumber++;
    }

    IEnumerator DisableGoArrow()
    {
        yield return new WaitForSeconds(4.6f);
        goArrow.SetActive(false);
    }

    /// <summary>
    /// Types at 0.05 seconds per character. The 59-character opening boss line takes about 2.95
    /// seconds, which fits inside the 6-second gaps between dialogue lines in CameraControl6.
    /// </summary>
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
    /// Sets each line in full instead of typing it, and relies on FadeStoryText for the reveal. The
    /// first fade starts at 0.25 s and ends at about 8.67 s.
    /// </summary>
    IEnumerator StartStory()
    {
        storyText.text = "On your search for the third stone you\r\nenter the Greybrook Forest.";

        yield return new WaitForSeconds(.25f);
        StartCoroutine(FadeStoryText());

        yield return new WaitForSeconds(10f);
        // The swap happens at 10.25 s, after the first fade has reached alpha 0, so the text
        // change is not visible.
        storyText.text = "Normally filled with signs of life it\r\nnow sits still and eerily quiet.";

        yield return new WaitForSeconds(.1f);
        StartCoroutine(FadeStoryText());

        yield return new WaitForSeconds(9f);
        storyText.text = "You must be getting close.";

        yield return new WaitForSeconds(.1f);
        StartCoroutine(FadeStoryText());
    }

    /// <summary>
    /// Six 0.22-second steps fade in over 1.32 s, the text holds for 6 s, then five steps fade out
    /// over 1.1 s, for 8.42 s in all. The alpha runs 0, 0.1, 0.2, 0.4, 0.6, 0.8, 1 on the way in.
    /// </summary>
    IEnumerator FadeStoryText()
    {
        yield return new WaitForSeconds(0.22f);
        storyText.color = new Color(1, 1, 1, 0.1f);
        yield return new WaitForSeconds(0.22f);
        storyText.color = new Color(1, 1, 1, 0.2f);
        yield return new WaitForSeconds(0.22f);
        storyText.color = new Color(1, 1, 1, 0.4f);
        yield return new WaitForSeconds(0.22f);
        storyText.color = new Color(1, 1, 1, 0.6f);
        yield return new WaitForSeconds(0.22f);
        storyText.color = new Color(1, 1, 1, 0.8f);
        yield return new WaitForSeconds(0.22f);
        storyText.color = new Color(1, 1, 1, 1);
        yield return new WaitForSeconds(6);
        storyText.color = new Color(1, 1, 1, 0.8f);
        yield return new WaitForSeconds(0.22f);
        storyText.color = new Color(1, 1, 1, 0.6f);
        yield return new WaitForSeconds(0.22f);
        storyText.color = new Color(1, 1, 1, 0.4f);
        yield return new WaitForSeconds(0.22f);
        storyText.color = new Color(1, 1, 1, 0.2f);
        yield return new WaitForSeconds(0.22f);
        storyText.color = new Color(1, 1, 1, 0);
    }

    /// <summary>
    /// Starts a fresh copy of itself each second, so counting goes on until coroutines on this
    /// object stop. EndLevel reads the count without stopping it.
    /// </summary>
    IEnumerator Timer()
    {
        yield return new WaitForSeconds(1f);
        time++;
        StartCoroutine(Timer());
    }

    /// <summary>
    /// Does the same gameplay setup as StartLevel after a 0.25-second delay. StartLevel checks
    /// skipStory only after its 26-second wait, so a skip made during the intro keeps that setup
    /// from running a second time.
    /// </summary>
    IEnumerator StorySkipStart()
    {
        yield return new WaitForSeconds(0.25f);
        IntroloopPlayer.Instance.Play(lvl3Song);
        holdToSkip.SetActive(false);
        // A player already marked dead by LevelController stays inactive when gameplay begins.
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
        StartCoroutine(Timer());
        stopMove = false;
        StartCoroutine(CameraControl());
    }

    IEnumerator StartLevel()
    {
        yield return new WaitForSeconds(26f);
        if (!gameObject.GetComponent<LevelController>().skipStory)
        {
            IntroloopPlayer.Instance.Play(lvl3Song);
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
            StartCoroutine(Timer());
            stopMove = false;
            StartCoroutine(CameraControl());
        }
    }

    /// <summary>
    /// Scrolls for 9.5 seconds, about 11.4 units at 1.2 units per second, then stops and activates
    /// the first fight.
    /// </summary>
    IEnumerator CameraControl()
    {
        boss.SetActive(true);
        endLancer.SetActive(true);
        yield return new WaitForSeconds(9.5f);
        cameraRight = false;
        StartFirstFight();
    }

    private void StartFirstFight()
    {
        lancer1.SetActive(true);
        warrior1.SetActive(true);
    }

    IEnumerator CameraControl2()
    {
        firstFightEnded = true;
        cameraRight = true;
        goArrow.SetActive(true);
        StartCoroutine(DisableGoArrow());
        // warrior4 appears 9 seconds into this 23-second scroll. The scroll covers about 27.6
        // units, and the go arrow hides after 4.6 seconds.
        StartCoroutine(DropInWarrior1());
        yield return new WaitForSeconds(23f);
        cameraRight = false;
        StartSecondFight();
    }

    IEnumerator DropInWarrior1()
    {
        yield return new WaitForSeconds(9f);
        warrior4.SetActive(true);
    }

    private void StartSecondFight()
    {
        archer1.SetActive(true);
        viking1.SetActive(true);
    }

    /// <summary>
    /// A 17.25-second scroll covers about 20.7 units before the third pair is activated.
    /// </summary>
    IEnumerator CameraControl3()
    {
        secondFightEnded = true;
        cameraRight = true;
        goArrow.SetActive(true);
        StartCoroutine(DisableGoArrow());
        yield return new WaitForSeconds(17.25f);
        cameraRight = false;
        StartThirdFight();
    }

    private void StartThirdFight()
    {
        patLancer1.SetActive(true);
        viking2.SetActive(true);
    }

    IEnumerator CameraControl4()
    {
        thirdFightEnded = true;
        cameraRight = true;
        goArrow.SetActive(true);
        StartCoroutine(DisableGoArrow());
        // lancer4 appears 7 seconds into this 16-second scroll, which covers about 19.2 units.
        StartCoroutine(SpawnLancer1());
        yield return new WaitForSeconds(16f);
        cameraRight = false;
        StartFourthFight();
    }

    IEnumerator SpawnLancer1()
    {
        yield return new WaitForSeconds(7f);
        lancer4.SetActive(true);
    }

    private void StartFourthFight()
    {
        archer3.SetActive(true);
        warrior2.SetActive(true);
    }

    IEnumerator CameraControl5()
    {
        fourthFightEnded = true;
        cameraRight = true;
        goArrow.SetActive(true);
        StartCoroutine(DisableGoArrow());
        // archer4 appears 7.5 seconds into this 22.5-second scroll, which covers 27 units.
        StartCoroutine(ArcherSpawn());
        yield return new WaitForSeconds(22.5f);
        cameraRight = false;
        StartFifthFight();
    }

    IEnumerator ArcherSpawn()
    {
        yield return new WaitForSeconds(7.5f);
        archer4.SetActive(true);
    }

    private void StartFifthFight()
    {
        warrior3.SetActive(true);
        lancer3.SetActive(true);
    }

    /// <summary>
    /// The last scroll lasts 26.65 seconds, about 32 units, with archer5 dropping in at 4.75 s. The
    /// boss dialogue follows instead of a fight.
    /// </summary>
    IEnumerator CameraControl6()
    {
        fifthFightEnded = true;
        cameraRight = true;
        goArrow.SetActive(true);
        StartCoroutine(DisableGoArrow());
        StartCoroutine(ArcherSpawn2());
        yield return new WaitForSeconds(26.65f);
        cameraRight = false;
        // The reply portrait comes from player 1's character when player 1 is alive, otherwise
        // from player 2's. Codes 1 to 6 map to knight, barbarian, sorcerer, tinker, ranger and
        // thief. Any other code leaves playerPort as assigned in the inspector.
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
        // The HUD and score are hidden for the dialogue. Lines are spaced 6, 6, 6 and 5 seconds
        // apart, and the portrait swaps between boss and player before each speaker's line.
        yield return new WaitForSeconds(0.5f);
        p1UI.SetActive(false);
        p2UI.SetActive(false);
        scoreBG.SetActive(false);
        scoreText1.SetActive(false);
        chatTextGO.SetActive(true);
        chatCanvas.SetActive(true);
        portrait.GetComponent<SpriteRenderer>().sprite = bossPort;
        StartCoroutine(AnimateChatText("This is no place for the living.\r\nYou should turn back now."));
        yield return new WaitForSeconds(6);
        portrait.GetComponent<SpriteRenderer>().sprite = playerPort;
        StartCoroutine(AnimateChatText("Not without the stone!"));
        yield return new WaitForSeconds(6);
        portrait.GetComponent<SpriteRenderer>().sprite = bossPort;
        StartCoroutine(AnimateChatText("So, you wish to challenge death?"));
        yield return new WaitForSeconds(6);
        StartCoroutine(AnimateChatText("Very well."));
        yield return new WaitForSeconds(5);
        // Only the UI of a living player is restored. The chat text is cleared before its object
        // is hidden, so the next show starts blank.
        if (!gameObject.GetComponent<LevelController>().player1Dead)
        {
            p1UI.SetActive(true);
        }
        if (!gameObject.GetComponent<LevelController>().player2Dead)
        {
            p2UI.SetActive(true);
        }
        chatText.text = "";
        IntroloopPlayer.Instance.Play(bossSong);
        scoreBG.SetActive(true);
        scoreText1.SetActive(true);
        chatTextGO.SetActive(false);
        chatCanvas.SetActive(false);
        reaperGo = true;
    }

    IEnumerator ArcherSpawn2()
    {
        yield return new WaitForSeconds(4.75f);
        archer5.SetActive(true);
    }

    /// <summary>
    /// All scores are computed at once, before the first wait. health = (player1HP + player2HP) *
    /// 10, so 60 and 40 HP give 1000.
    /// </summary>
    IEnumerator EndLevel()
    {
        bossFightEnded = true;
        healthScore = (gameObject.GetComponent<LevelController>().player1HP +
                       gameObject.GetComponent<LevelController>().player2HP) * 10;

        // The time brackets are upper bounds checked in order. A time of 300 s gives 1000, 350 s
        // gives 500, 400 s gives 100, and anything above 415 s gives 0.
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
        else if (time <= 415)
        {
            timeScore = 100;
        }
        else
        {
            timeScore = 0;
        }
        stageScore = (gameObject.GetComponent<LevelController>().currentScore + healthScore + timeScore);
        // totalScore is computed here from the stored total, and the same stageScore is added to
        // the stored total later. The displayed total therefore matches the value kept in
        // MainMenuController.
        totalScore = GameObject.Find("MainMenuController").GetComponent<MainMenuController>().totalScore + stageScore;

        yield return new WaitForSeconds(1.25f);
        IntroloopPlayer.Instance.Stop();
        IntroloopPlayer.Instance.Play(victorySong);
        // The achievement is set and stored only when SteamManager reports that Steam initialized.
        // Otherwise the call is skipped and the tally continues.
        if (SteamManager.Initialized)
        {
            SteamUserStats.SetAchievement("ACH_REAPER");
            SteamUserStats.StoreStats();
        }
        // The background fades in over 0.6 s in 0.2 alpha steps before the stone message appears.
        storyTextBG.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0.2f);
        storyTextBG.SetActive(true);
        yield return new WaitForSeconds(0.15f);
        storyTextBG.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0.4f);
        yield return new WaitForSeconds(0.15f);
        storyTextBG.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0.6f);
        yield return new WaitForSeconds(0.15f);
        storyTextBG.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0.8f);
        yield return new WaitForSeconds(0.15f);
        storyTextBG.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 1);
        yield return new WaitForSeconds(0.15f);
        scoreText1.SetActive(false);
        stoneDestText.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        // The running total in MainMenuController is increased once here. This is the value the
        // next stage will start from.
        GameObject.Find("MainMenuController").GetComponent<MainMenuController>().totalScore +=
            stageScore;
        scoreText2.gameObject.SetActive(true);
        // This line shows the kill score from LevelController alone, read again at display time,
        // before the health and time bonuses are listed.
        scoreText2.text = "SCORE: " +
                          gameObject.GetComponent<LevelController>().currentScore;
        // One UIScore1 sound plays with each revealed line, one second apart, five in all.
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
        pressToCont.SetActive(true);
        // levelEnded is raised last, only after every score line and the continue prompt are
        // visible.
        gameObject.GetComponent<LevelController>().levelEnded = true;
    }
}
