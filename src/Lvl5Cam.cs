/*
 * Scripts a level as a timed sequence run from the object that also carries a LevelController.
 * Start runs the intro story and a 28.5 s delay; when it ends, or when LevelController reports a
 * skip, the players appear, music and the seconds Timer start, and CameraControl opens the first
 * wave. FixedUpdate polls LevelController each physics step and starts the next scroll coroutine
 * as its kill count passes each threshold. It starts EndLevel once stoneDestroyed is set, and
 * swaps in end characters and loads the next scene once startEndScene is set. The scroll
 * coroutines only set the camera flags, which LateUpdate turns into motion, and they activate
 * preplaced, inactive enemy objects at fixed delays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Steamworks;

public class Lvl5Cam : MonoBehaviour
{

	public E7.Introloop.IntroloopAudio lvl5Song;
    public E7.Introloop.IntroloopAudio victorySong;
    public E7.Introloop.IntroloopAudio bossSong;
    public GameObject audioController;
    public Sprite barbPort, knightPort, sorcPort, tinkPort, rangerPort, thiefPort, bossPort, playerPort;
    public GameObject p1UI, p2UI, portrait;
    public GameObject chatTextGO, chatCanvas;
    public Text chatText;
    private bool chatTextDone;
    private int chatTextNumber = 1;
    public GameObject goArrow;
    /// <summary>
    /// Scene objects activated by the wave coroutines in the order they are listed; boss and
    /// endMummy are activated together at the first scroll.
    /// </summary>
    public GameObject lancer1, mummy1, mummy2, mummy3, archer1, viking1, mummy4, devilMage1, lancer2, mummy5, viking2, patLancer1, bat1, mummy6, mummy7, devilMage2, archer2, viking3, lancer3, mummy8, bat2, viking4, lancer4, mummy9, bat3, boss, endMummy;
    public bool bossStart, endMummyDead, mummyStart;
    private bool cameraPaused;
    /// <summary>
    /// Direction flags read every frame by LateUpdate; setting one makes the camera move, clearing
    /// it stops the camera where it is.
    /// </summary>
    public bool cameraRight;
    private bool cameraDown, cameraUp;
    public int enemiesDead;
    /// <summary>
    /// One-shot guards for the six scroll coroutines, each set by its own coroutine so
    /// FixedUpdate's threshold checks fire only once.
    /// </summary>
    private bool firstFightEnded, secondFightEnded, thirdFightEnded, fourthFightEnded, fifthFightEnded, sixthFightEnded;
    public bool bossIsDead;
    private bool stopMove;
    private Vector3 targetPosition;
    public GameObject storyTextBG;
    public Text storyText;
    public GameObject holdToSkip;
    /// <summary>
    /// Typewriter buffer shared by AnimateText and AnimateChatText; each clears it before building
    /// its string one character at a time.
    /// </summary>
    string str;
    bool textDone;
    private int textNumber = 1;
    public GameObject pressToCont;
    public Text stoneDestText;
    private float speed = 0.4f;
    private Vector3 velocity = Vector3.zero;
    public GameObject scoreText1;
    public Text scoreText2, healthScoreText, timeScoreText, stageTotalText, totalScoreText;
    public GameObject scoreBG;
    /// <summary>
    /// time is whole seconds counted by Timer since the level started; EndLevel maps it to
    /// timeScore and sums the score fields.
    /// </summary>
    private int time, healthScore, timeScore, stageScore, totalScore;
    /// <summary>
    /// storySkipped, bossFightEnded and endStarted latch one-shot starts in FixedUpdate so a flag
    /// that stays true does not restart its coroutine every step.
    /// </summary>
    private bool storySkipped;
    private bool bossFightEnded;
    public bool startEndMummy, startBossFight;
    private bool endStarted;
    public GameObject p1EndChar, p2EndChar;
    public GameObject player1, player2;

    // Start is called before the first frame update
    void Start()
    {
    	// Holds the players and marks the story as active while the intro plays; StartLevel and
    	// StartStory run side by side from here.
    	gameObject.GetComponent<LevelController>().playersStop = true;
        cameraPaused = true;
        stopMove = true;
        // Starting fully transparent lets the first FadeStoryText fade the opening page in from
        // nothing.
        storyText.color = new Color(1f, 1f, 1f, 0f);
        StartCoroutine(StartLevel());
        StartCoroutine(StartStory());
        gameObject.GetComponent<LevelController>().storyActive = true;
    }

    void FixedUpdate()
    {
        // Runs once when LevelController starts the end scene: living players are replaced by
        // their end characters, and the score tally and story background shown by EndLevel are
        // hidden again.
        if(gameObject.GetComponent<LevelController>().startEndScene && !endStarted)
        {
            endStarted = true;
            scoreText1.SetActive(true);
            if(gameObject.GetComponent<LevelController>().player1Dead == false)
            {
                player1.SetActive(false);
                p1EndChar.SetActive(true);
            }
            if(gameObject.GetComponent<LevelController>().player2Dead == false)
            {
                player2.SetActive(false);
                p2EndChar.SetActive(true);
            }
            // Fixed camera position for the end scene, set directly instead of through the scroll
            // flags.
            gameObject.transform.position = new Vector3(-1.6f, 4.81f, 0f);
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
        // skipStory is polled here rather than in StartLevel, so a skip at any moment begins play
        // after StorySkipStart's short delay.
        if(gameObject.GetComponent<LevelController>().skipStory && !storySkipped)
        {
            storySkipped = true;
            StartCoroutine(StorySkipStart());
        }
        if(gameObject.GetComponent<LevelController>().players == 1)
        {
            // The thresholds are running totals from LevelController.enemiesDead, and a wave fires
            // once the count has reached one. Each CameraControl coroutine sets its
            // ...Ended flag before its first yield, so the flag is already set when StartCoroutine
            // returns and the next step does not start it again.
            if(gameObject.GetComponent<LevelController>().enemiesDead >= 3 && !firstFightEnded)
            {
                StartCoroutine(CameraControl2());
            }
            if(gameObject.GetComponent<LevelController>().enemiesDead >= 6 && !secondFightEnded)
            {
                StartCoroutine(CameraControl3());
            }
            if(gameObject.GetComponent<LevelController>().enemiesDead >= 9 && !thirdFightEnded)
            {
                StartCoroutine(CameraControl4());
            }
            if(gameObject.GetComponent<LevelController>().enemiesDead >= 12 && !fourthFightEnded)
            {
                StartCoroutine(CameraControl5());
            }
            if(gameObject.GetComponent<LevelController>().enemiesDead >= 17 && !fifthFightEnded)
            {
                StartCoroutine(CameraControl6());
            }
            if(gameObject.GetComponent<LevelController>().enemiesDead >= 23 && !sixthFightEnded)
            {
                StartCoroutine(CameraControl7());
            }
            // bossFightEnded is set before EndLevel's first yield, so this starts the score
            // sequence only once even though stoneDestroyed stays true.
            if(gameObject.GetComponent<LevelController>().stoneDestroyed && !bossFightEnded)
            {
                StartCoroutine(EndLevel());
            }
        }else
        {
            if(gameObject.GetComponent<LevelController>().enemiesDead >= 3 && !firstFightEnded)
            {
                StartCoroutine(CameraControl2());
            }
            if(gameObject.GetComponent<LevelController>().enemiesDead >= 6 && !secondFightEnded)
            {
                StartCoroutine(CameraControl3());
            }
            if(gameObject.GetComponent<LevelController>().enemiesDead >= 9 && !thirdFightEnded)
            {
                StartCoroutine(CameraControl4());
            }
            if(gameObject.GetComponent<LevelController>().enemiesDead >= 12 && !fourthFightEnded)
            {
                StartCoroutine(CameraControl5());
            }
            if(gameObject.GetComponent<LevelController>().enemiesDead >= 17 && !fifthFightEnded)
            {
                StartCoroutine(CameraControl6());
            }
            if(gameObject.GetComponent<LevelController>().enemiesDead >= 23 && !sixthFightEnded)
            {
                StartCoroutine(CameraControl7());
            }
            if(gameObject.GetComponent<LevelController>().stoneDestroyed && !bossFightEnded)
            {
                StartCoroutine(EndLevel());
            }
        }
    }

    /// <summary>
    /// Moves the camera 1.3 units per second in local space for each flag that is set. For example,
    /// CameraControl2 keeps cameraRight on for 14 s, so the camera travels about 14 × 1.3 = 18.2
    /// units.
    /// </summary>
    void LateUpdate () {
        if(cameraRight == true)
        {
            transform.Translate(Vector3.right * Time.deltaTime * 1.3f);
        }
        if(cameraDown == true)
        {
            transform.Translate(Vector3.down * Time.deltaTime * 1.3f);
        }
        if(cameraUp == true)
        {
            transform.Translate(Vector3.up * Time.deltaTime * 1.3f);
        }
    }

    void ChangeTextString2()
    {
        StartCoroutine(AnimateText("Normally brimming with signs of life it now sits still and eerily quiet."));
    }

    void ChangeTextString3()
    {
        StartCoroutine(AnimateText("You must be getting close."));
    }

    /// <summary>
    /// Types strComplete into storyText at one character every 0.15 s; "You must be getting close."
    /// has 26 characters, so it takes about 3.9 s. skipStory is checked only on entry, so typing
    /// that has already begun keeps going after a skip.
    /// </summary>
    IEnumerator AnimateText(string strComplete)
    {
        if(!gameObject.GetComponent<LevelController>().skipStory)
        {
            int i = 0;
            str = "";
            while (i < strComplete.Length)
            {
                // EndText is started as the last character is appended, so its 1.7 s delay
                // overlaps the final 0.15 s wait before textDone is set and textNumber advances.
                if(i == strComplete.Length - 1)
                {
                    StartCoroutine(EndText());
                }
                str += strComplete[i++];
                storyText.text = str;
                yield return new WaitForSeconds(0.15f);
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
    /// Same typewriter as AnimateText, but three times faster, with no skip check, and writing to
    /// chatText; EndChatText sets chatTextDone and advances chatTextNumber 1.7 s after the last
    /// character starts.
    /// </summary>
    IEnumerator AnimateChatText(string strComplete)
    {
        int i = 0;
        str = "";
        while (i < strComplete.Length)
        {
            if(i == strComplete.Length - 1)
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
    /// Shows three intro pages. Each FadeStoryText lasts 8.2 s, so pages fade in at 0.25 s, 10.35 s
    /// and 19.95 s and the last one is gone by about 28.15 s, just before StartLevel's 28.5 s delay
    /// ends. Each new page is set only after the previous fade has reached zero alpha.
    /// </summary>
    IEnumerator StartStory()
    {
        storyText.text = "From one extreme to another you travel from the\r\nfrozen caverns of Nalde to the desert tomb of Akhen.";
        yield return new WaitForSeconds(0.25f);
        StartCoroutine(FadeStoryText());
        yield return new WaitForSeconds(10.0f);
        storyText.text = "In life Akhen was a fierce but respected pharaoh.\r\nIt is said that her subjects would do anything for her.";
        yield return new WaitForSeconds(0.1f);
        StartCoroutine(FadeStoryText());
        yield return new WaitForSeconds(9.5f);
        storyText.text = "The same appears to be true in death. She has the\r\nlast stone but getting to her will not be easy.";
        yield return new WaitForSeconds(0.1f);
        StartCoroutine(FadeStoryText());
    }

    IEnumerator FadeStoryText()
    {
        // Fades in over six 0.22 s steps (1.32 s), holds at full alpha for 6 s, then fades out
        // over four more steps (0.88 s).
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
        storyText.color = new Color(1f, 1f, 1f, 1.0f);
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
    /// Adds one second to time and restarts itself, so it counts until the component stops running
    /// coroutines; it is started by StartLevel or StorySkipStart.
    /// </summary>
    IEnumerator Timer(){
        yield return new WaitForSeconds(1);
        time++;
        StartCoroutine(Timer());
    }

    /// <summary>
    /// Does the same setup as StartLevel, but after 0.25 s instead of at the end of the intro.
    /// </summary>
    IEnumerator StorySkipStart()
    {
        yield return new WaitForSeconds(0.25f);
        E7.Introloop.IntroloopPlayer.Instance.Play(lvl5Song);
        holdToSkip.SetActive(false);
        if(!gameObject.GetComponent<LevelController>().player1Dead)
        {
            player1.SetActive(true);
        }
        if(!gameObject.GetComponent<LevelController>().player2Dead)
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

    /// <summary>
    /// 28.5 s matches the full length of StartStory. If skipStory was set before then,
    /// StorySkipStart has already done this setup, so it is not repeated here.
    /// </summary>
    IEnumerator StartLevel()
    {
        yield return new WaitForSeconds(28.5f);
        //if storyskip not clicked
        if(!gameObject.GetComponent<LevelController>().skipStory)
        {
            E7.Introloop.IntroloopPlayer.Instance.Play(lvl5Song);
            holdToSkip.SetActive(false);
            if(!gameObject.GetComponent<LevelController>().player1Dead)
            {
                player1.SetActive(true);
            }
            if(!gameObject.GetComponent<LevelController>().player2Dead)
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
    /// Loads the scene after the current one in build order, 5 s after the end scene starts.
    /// </summary>
    IEnumerator StartNextLevel()
    {
        yield return new WaitForSeconds(5.0f);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    /// <summary>
    /// Activates boss and endMummy at the start, scrolls right for 2.25 s (about 2.9 units), then
    /// releases the first wave one enemy per second.
    /// </summary>
    IEnumerator CameraControl()
    {
        boss.SetActive(true);
        endMummy.SetActive(true);
        yield return new WaitForSeconds(2.25f);
        cameraRight = false;
        StartCoroutine(StartFirstFight());
    }

    IEnumerator StartFirstFight()
    {
        mummy1.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        lancer1.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        mummy2.SetActive(true);
    }

    /// <summary>
    /// The flag is set before the first yield, so FixedUpdate cannot start this again (see the note
    /// there). The go arrow hides itself after 4.6 s; mummy3 appears 5.75 s into the 14 s scroll,
    /// while the camera is still moving, and archer1 and viking1 appear when it stops.
    /// </summary>
    IEnumerator CameraControl2()
    {
        firstFightEnded = true;
        cameraRight = true;
        goArrow.SetActive(true);
        StartCoroutine(DisableGoArrow());
        StartCoroutine(SpawnMummy3());
        yield return new WaitForSeconds(14f);
        cameraRight = false;
        StartSecondFight();
    }

    IEnumerator SpawnMummy3()
    {
        yield return new WaitForSeconds(5.75f);
        mummy3.SetActive(true);
    }

    void StartSecondFight()
    {
        archer1.SetActive(true);
        viking1.SetActive(true);
    }

    /// <summary>
    /// 8.25 s scroll; mummy4 appears at 4 s and devilMage1 at 5 s while moving, and lancer2 appears
    /// when the camera stops.
    /// </summary>
    IEnumerator CameraControl3()
    {
        secondFightEnded = true;
        cameraRight = true;
        goArrow.SetActive(true);
        StartCoroutine(DisableGoArrow());
        StartCoroutine(SpawnMummy4());
        yield return new WaitForSeconds(8.25f);
        cameraRight = false;
        StartThirdFight();
    }

    IEnumerator SpawnMummy4()
    {
        yield return new WaitForSeconds(4f);
        mummy4.SetActive(true);
        yield return new WaitForSeconds(1f);
        devilMage1.SetActive(true);
    }

    void StartThirdFight()
    {
        lancer2.SetActive(true);
    }
     /// <summary>
     /// 12 s scroll with mummy5 at 5.5 s, then viking2 and patLancer1 when the camera stops.
     /// </summary>
     IEnumerator CameraControl4()
    {
        thirdFightEnded = true;
        cameraRight = true;
        goArrow.SetActive(true);
        StartCoroutine(DisableGoArrow());
        StartCoroutine(Mummy5Spawn());
        yield return new WaitForSeconds(12f);
        cameraRight = false;
        StartFourthFight();
    }

    IEnumerator Mummy5Spawn()
    {
        yield return new WaitForSeconds(5.5f);
        mummy5.SetActive(true);
    }

    void StartFourthFight()
    {
        viking2.SetActive(true);
        patLancer1.SetActive(true);
    }

    /// <summary>
    /// The longest scroll, 28.25 s. Mummy6Spawn's delays add up, so bat1 appears at 3 s, mummy6 at
    /// 8.5 s, mummy7 at 10 s and devilMage2 at 24 s, all before archer2 and viking3 appear at the
    /// stop.
    /// </summary>
    IEnumerator CameraControl5()
    {
        fourthFightEnded = true;
        cameraRight = true;
        goArrow.SetActive(true);
        StartCoroutine(DisableGoArrow());
        StartCoroutine(Mummy6Spawn());
        yield return new WaitForSeconds(28.25f);
        cameraRight = false;
        StartFifthFight();
    }

    IEnumerator Mummy6Spawn()
    {
        yield return new WaitForSeconds(3f);
        bat1.SetActive(true);
        yield return new WaitForSeconds(5.5f);
        mummy6.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        mummy7.SetActive(true);
        yield return new WaitForSeconds(14f);
        devilMage2.SetActive(true);
    }

    void StartFifthFight()
    {
        archer2.SetActive(true);
        viking3.SetActive(true);
    }

    /// <summary>
    /// 20.5 s scroll with lancer3 at 7 s, bat2 at 9 s and mummy8 at 11 s; at the stop
    /// StartSixthFight adds lancer4 and viking4, then mummy9 2 s later and bat3 after a further
    /// 1.93 s.
    /// </summary>
    IEnumerator CameraControl6()
    {
        fifthFightEnded = true;
        cameraRight = true;
        goArrow.SetActive(true);
        StartCoroutine(DisableGoArrow());
        StartCoroutine(Mummy7Spawn());
        yield return new WaitForSeconds(20.5f);
        cameraRight = false;
        StartCoroutine(StartSixthFight());
    }

    IEnumerator Mummy7Spawn()
    {
        yield return new WaitForSeconds(7f);
        lancer3.SetActive(true);
        yield return new WaitForSeconds(2f);
        bat2.SetActive(true);
        yield return new WaitForSeconds(2f);
        mummy8.SetActive(true);
    }

    IEnumerator StartSixthFight()
    {
        lancer4.SetActive(true);
        viking4.SetActive(true);
        yield return new WaitForSeconds(2f);
        mummy9.SetActive(true);
        yield return new WaitForSeconds(1.93f);
        bat3.SetActive(true);
    }

    /// <summary>
    /// After a 17 s scroll and a 1.5 s pause, the HUD is swapped for the boss dialogue box. The
    /// first line is 62 characters, about 3.1 s of typing, so it finishes within its 6 s slot
    /// before the second line reuses the shared buffer. The HUD then returns only for living
    /// players, and the boss song starts.
    /// </summary>
    IEnumerator CameraControl7()
    {
        sixthFightEnded = true;
        cameraRight = true;
        goArrow.SetActive(true);
        StartCoroutine(DisableGoArrow());
        yield return new WaitForSeconds(17.0f);
        cameraRight = false;
        yield return new WaitForSeconds(1.5f);
        p1UI.SetActive(false);
        p2UI.SetActive(false);
        scoreBG.SetActive(false);
        scoreText1.SetActive(false);
        chatTextGO.SetActive(true);
        chatCanvas.SetActive(true);
        portrait.GetComponent<SpriteRenderer>().sprite = bossPort;
        StartCoroutine(AnimateChatText("How dare you defile this holy\r\ntomb with your filthy presence!"));
        yield return new WaitForSeconds(6f);
        StartCoroutine(AnimateChatText("Take care of this, slave!"));
        yield return new WaitForSeconds(4f);
        if(!gameObject.GetComponent<LevelController>().player1Dead)
        {
            p1UI.SetActive(true);
        }
        if(!gameObject.GetComponent<LevelController>().player2Dead)
        {
            p2UI.SetActive(true);
        }
        // The chat typewriter leaves its last line in chatText, so it is cleared before the
        // dialogue box is hidden.
        chatText.text = "";
        scoreBG.SetActive(true);
        scoreText1.SetActive(true);
        chatTextGO.SetActive(false);
        chatCanvas.SetActive(false);
        E7.Introloop.IntroloopPlayer.Instance.Play(bossSong);
        // Nothing in this class reads this flag.
        startBossFight = true;
    }

    /// <summary>
    /// Computes the whole stage score before the first yield, then plays the victory music, fades
    /// in the background and reveals each score line one second apart. levelEnded is set only after
    /// the last line and the continue prompt are shown.
    /// </summary>
    IEnumerator EndLevel()
    {
        bossFightEnded = true;
        // Ten points per remaining hit point across both players; for example, 50 and 30 HP give
        // (50 + 30) × 10 = 800.
        healthScore = (gameObject.GetComponent<LevelController>().player1HP + gameObject.GetComponent<LevelController>().player2HP) * 10;
        // Each bound is inclusive seconds from Timer: 240 s earns 1000 but 241 s earns 750, and
        // anything over 340 s earns nothing.
        if(time <= 240)
        {
            timeScore = 1000;
        }else if(time <= 260)
        {
            timeScore = 750;
        }else if(time <= 275)
        {
            timeScore = 500;
        }else if(time <= 300)
        {
            timeScore = 250;
        }else if(time <= 340)
        {
            timeScore = 100;
        }else
        {
            timeScore = 0;
        }

        stageScore = gameObject.GetComponent<LevelController>().currentScore + healthScore + timeScore;
        // Relies on an active object named MainMenuController. The total shown is computed from
        // its value here, and the same sum is written back to it at the later step, so both match
        // if nothing else changes it in between.
        totalScore = GameObject.Find("MainMenuController").GetComponent<MainMenuController>().totalScore + stageScore;

        yield return new WaitForSeconds(1.25f);
        E7.Introloop.IntroloopPlayer.Instance.Stop();
        E7.Introloop.IntroloopPlayer.Instance.Play(victorySong);
        // The achievement is set and stored only when the Steam wrapper reports it has
        // initialized; otherwise the ending plays without it.
        if (SteamManager.Initialized)
        {
            SteamUserStats.SetAchievement("ACH_PHAR");
            SteamUserStats.StoreStats();
        }
        // The background is made visible at 20% alpha and then raised in 0.15 s steps to full
        // opacity before the score text is shown over it.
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
        GameObject.Find("MainMenuController").GetComponent<MainMenuController>().totalScore = GameObject.Find("MainMenuController").GetComponent<MainMenuController>().totalScore + stageScore;
        scoreText2.gameObject.SetActive(true);
        scoreText2.text = "SCORE: " + gameObject.GetComponent<LevelController>().currentScore;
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
        gameObject.GetComponent<LevelController>().levelEnded = true;
    }
}
