/*
 * Runs one level's scripted flow: an intro of fading story lines, camera scrolls between waves of
 * enemies, a boss dialogue, and a scored results screen that then loads the next scene. State is
 * shared with a LevelController on the same object: FixedUpdate polls its kill count, skipStory,
 * stoneDestroyed and startEndScene values and starts the matching coroutine. Each CameraControl
 * coroutine sets its fight flag first, which stops FixedUpdate from starting it again. It then
 * sets cameraRight, which LateUpdate turns into motion, waits a fixed time, clears the flag and
 * activates the next group of enemies. Play begins either when StartLevel finishes waiting out the
 * story or when StorySkipStart cuts it short, and both run the same setup.
 */
using Steamworks;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using E7.Introloop;

public class Lvl2Cam : MonoBehaviour
{

    /// <summary>
    /// Set by EndChatText 1.7 s after the last character of a chat line is queued.
    /// </summary>
    bool chatTextDone;
    int chatTextNumber = 1;
    float speed = 0.4f;
    Vector3 velocity = Vector3.zero;
    /// <summary>
    /// Incremented by EndText each time a story line finishes typing through AnimateText.
    /// </summary>
    int textNumber = 1;
    public GameObject audioController;
    public IntroloopAudio victorySong;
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
    public GameObject scoreBG;
    bool bossFightEnded;
    public GameObject goArrow;
    public GameObject archer1;
    public GameObject patlancer1;
    public GameObject vikingSkelPat1;
    public GameObject patDevil1;
    public GameObject patLancer2;
    public GameObject viking2;
    public GameObject devilMage1;
    public GameObject bat1;
    public GameObject bat2;
    public GameObject skelWarrior1;
    public GameObject skelWarrior2;
    public GameObject patDevil2;
    public GameObject patDevil3;
    public GameObject devilMage2;
    public GameObject patLancer3;
    public GameObject viking3;
    public GameObject bat3;
    public GameObject patDevil4;
    public GameObject endWarrior;
    public GameObject boss;
    public GameObject bgFull;
    bool cameraPaused;
    /// <summary>
    /// While true, LateUpdate moves this object right at 1.3 units per second; the CameraControl
    /// coroutines switch it on for a scroll and off when a fight begins.
    /// </summary>
    public bool cameraRight;
    bool cameraDown;
    bool cameraUp;
    /// <summary>
    /// This is a separate value from LevelController.enemiesDead, which is the count FixedUpdate
    /// polls for wave thresholds.
    /// </summary>
    public int enemiesDead;
    bool firstFightEnded;
    bool secondFightEnded;
    bool thirdFightEnded;
    bool fourthFightEnded;
    bool fifthFightEnded;
    public bool bossIsDead;
    /// <summary>
    /// Set true whenever the camera halts for a fight, and false when play starts.
    /// </summary>
    bool stopMove;
    Vector3 targetPosition;
    public IntroloopAudio lvl2Song;
    public IntroloopAudio bossSong;
    /// <summary>
    /// Set true by SpawnEndWarrior 11 s into the last scroll; it is public so other components can
    /// read it.
    /// </summary>
    public bool moveNPCBoss;
    /// <summary>
    /// Set true only after both boss dialogue lines have played, just before the boss music starts.
    /// </summary>
    public bool bossFightStart;
    public bool moveScore;
    public GameObject storyTextBG;
    public Text storyText;
    public GameObject holdToSkip;
    /// <summary>
    /// Both AnimateText and AnimateChatText reset and append to this one buffer, so two running at
    /// once would write into the same string.
    /// </summary>
    string str;
    bool textDone;
    public GameObject pressToCont;
    public GameObject scoreText1;
    public Text scoreText2;
    public Text healthScoreText;
    public Text timeScoreText;
    public Text stageTotalText;
    public Text totalScoreText;
    public Text stoneDestText;
    bool endStarted;
    public GameObject p1EndChar;
    public GameObject p2EndChar;
    /// <summary>
    /// Whole seconds counted by Timer from the moment play begins; EndLevel turns it into the time
    /// score.
    /// </summary>
    int time;
    int healthScore;
    int timeScore;
    int stageScore;
    int totalScore;
    /// <summary>
    /// Guard that makes FixedUpdate start StorySkipStart only once, even though skipStory stays
    /// true on later steps.
    /// </summary>
    bool storySkipped;
    public GameObject player1;
    public GameObject player2;

    // Use this for initialization
    void Start()
    {
        cameraPaused = true;
        StartCoroutine(StartLevel());
        // Both start together. StartStory's last line finishes fading about 27.87 s in (0.25 + 10
        // + 0.1 + 9 + 0.1 + 8.42), just before StartLevel's 28.6 s wait ends.
        StartCoroutine(StartStory());
        this.gameObject.GetComponent<LevelController>().storyActive = true;
        stopMove = true;
        this.gameObject.GetComponent<LevelController>().playersStop = true;

        // Story text starts fully transparent, so nothing shows until FadeStoryText raises the
        // alpha.
        storyText.color = new Color(1, 1, 1, 0);

    }

    // Update is called once per frame
    void LateUpdate()
    {

        // Each direction flag adds its own translation scaled by deltaTime, so if two were set at
        // once their movements would add together.
        if (cameraRight == true)
        {
            transform.Translate(Vector3.right * Time.deltaTime * 1.3f);
        }

        if (cameraDown == true)
        {
            transform.Translate(Vector3.down * Time.deltaTime * 1.3f);
        }

        if (cameraUp == true)
        {
            transform.Translate(Vector3.up * Time.deltaTime * 1.3f);
        }
    }

    private void FixedUpdate()
    {
        // Skipping is handled here rather than in StartLevel because StartLevel only looks at
        // skipStory once, after its 28.6 s wait.
        if (this.gameObject.GetComponent<LevelController>().skipStory && storySkipped == false)
        {
            storySkipped = true;
            StartCoroutine(StorySkipStart());
        }

        // endStarted guards this block, so the end scene is set up once and StartNextLevel is
        // started only once.
        if (this.gameObject.GetComponent<LevelController>().startEndScene && endStarted == false)
        {
            endStarted = true;
            scoreText1.gameObject.SetActive(true);
            // Only surviving players are swapped for their end-scene characters; a dead player's
            // objects are left as they are.
            if (this.gameObject.GetComponent<LevelController>().player1Dead == false)
            {
                player1.SetActive(false);
                p1EndChar.SetActive(true);
            }
            if (this.gameObject.GetComponent<LevelController>().player2Dead == false)
            {
                player2.SetActive(false);
                p2EndChar.SetActive(true);
            }
            // Jumps the camera to a fixed spot for the end scene, then hides every results text
            // before the 5 s wait and scene load.
            this.gameObject.transform.position = new Vector3(-1.49f, 5.85f, 0);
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


        // Both branches apply the same kill thresholds (2, 5, 7, 9 and 12) and the same stone
        // check.
        if (this.gameObject.GetComponent<LevelController>().players == 1)
        {
            // Tested with equality, so the patrol is activated on every physics step while the
            // count is exactly 2, and never again once it moves past 2.
            if (this.gameObject.GetComponent<LevelController>().enemiesDead == 2)
            {
                vikingSkelPat1.SetActive(true);
            }

            // Once a count is reached it stays reached. The matching CameraControl
            // sets its fight flag before its first yield, so only one coroutine starts per wave.
            if (this.gameObject.GetComponent<LevelController>().enemiesDead >= 5)
            {
                if (firstFightEnded == false)
                {
                    StartCoroutine(CameraControl2());
                }
            }

            if (this.gameObject.GetComponent<LevelController>().enemiesDead >= 7)
            {
                if (secondFightEnded == false)
                {
                    StartCoroutine(CameraControl3());
                }
            }

            // If the count jumps past 7 and reaches 9 before CameraControl3 has started,
            // CameraControl3 and CameraControl4 start on the same step, because each condition
            // checks only its own flag.
            if (this.gameObject.GetComponent<LevelController>().enemiesDead >= 9)
            {
                if (thirdFightEnded == false)
                {
                    StartCoroutine(CameraControl4());
                }
            }

            if (this.gameObject.GetComponent<LevelController>().enemiesDead >= 12)
            {
                if (fourthFightEnded == false)
                {
                    StartCoroutine(CameraControl5());
                }
            }

            // EndLevel sets bossFightEnded before its first wait, so it is started once however
            // long stoneDestroyed stays true.
            if (this.gameObject.GetComponent<LevelController>().stoneDestroyed == true)
            {
                if (bossFightEnded == false)
                {
                    StartCoroutine(EndLevel());
                }
            }
        }
        else
        {
            if (this.gameObject.GetComponent<LevelController>().enemiesDead == 2)
            {
                vikingSkelPat1.SetActive(true);
            }

            if (this.gameObject.GetComponent<LevelController>().enemiesDead >= 5)
            {
                if (firstFightEnded == false)
                {
                    StartCoroutine(CameraControl2());
                }
            }

            if (this.gameObject.GetComponent<LevelController>().enemiesDead >= 7)
            {
                if (secondFightEnded == false)
                {
                    StartCoroutine(CameraControl3());
                }
            }

            if (this.gameObject.GetComponent<LevelController>().enemiesDead >= 9)
            {
                if (thirdFightEnded == false)
                {
                    StartCoroutine(CameraControl4());
                }
            }

            if (this.gameObject.GetComponent<LevelController>().enemiesDead >= 12)
            {
                if (fourthFightEnded == false)
                {
                    StartCoroutine(CameraControl5());
                }
            }

            if (this.gameObject.GetComponent<LevelController>().stoneDestroyed == true)
            {
                if (bossFightEnded == false)
                {
                    StartCoroutine(EndLevel());
                }
            }
        }
    }

    /// <summary>
    /// Types the second story line through AnimateText.
    /// </summary>
    void ChangeTextString2()
    {
        StartCoroutine(AnimateText("Survivors mention seeing a glowing purple stone."));
    }

    void ChangeTextString3()
    {
        StartCoroutine(AnimateText("You track the mage to a nearby cave.\r\nIt appears that he's been waiting for you."));
    }

    /// <summary>
    /// Does nothing while skipStory is set. Otherwise it types one character every 0.12 s, so the
    /// 48-character second line takes 5.76 s to appear.
    /// </summary>
    IEnumerator AnimateText(string strComplete)
    {
        if (this.gameObject.GetComponent<LevelController>().skipStory == false)
        {
            int i = 0;
            str = "";
            while (i < strComplete.Length)
            {
                // EndText starts as the last character is added, so its 1.9 s wait overlaps the
                // final 0.12 s delay.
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

    /// <summary>
    /// Each tick waits 1 s, adds one and starts a fresh Timer, so counting goes on for as long as
    /// this object keeps running coroutines.
    /// </summary>
    IEnumerator Timer()
    {
        yield return new WaitForSeconds(1f);
        time = time + 1;
        StartCoroutine(Timer());
    }

    /// <summary>
    /// Marks the story line finished 1.9 s after its last character, then advances textNumber.
    /// </summary>
    IEnumerator EndText()
    {
        yield return new WaitForSeconds(1.9f);
        textDone = true;
        textNumber++;
    }

    /// <summary>
    /// Unlike AnimateText, this ignores skipStory and types faster, at 0.05 s per character, so a
    /// 40-character line appears in 2 s.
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

    /// <summary>
    /// Each FadeStoryText call lasts 8.42 s, which is shorter than the 10 s and 9 s gaps, so one
    /// line has fully faded before the next is set.
    /// </summary>
    IEnumerator StartStory()
    {
        storyText.text = "The trickster mage Mordrah and his minions have\r\nbeen attacking people along the road to Murkdeep.";
        yield return new WaitForSeconds(0.25f);
        StartCoroutine(FadeStoryText());
        yield return new WaitForSeconds(10f);
        storyText.text = "Survivors mention seeing a glowing purple stone.";
        yield return new WaitForSeconds(0.1f);
        StartCoroutine(FadeStoryText());
        yield return new WaitForSeconds(9f);
        storyText.text = "You track the mage to a nearby cave.\r\nIt appears that he's been waiting for you.";
        yield return new WaitForSeconds(0.1f);
        StartCoroutine(FadeStoryText());
    }

    /// <summary>
    /// Alpha rises 0 → 0.1 → 0.2 → 0.4 → 0.6 → 0.8 → 1 over 1.32 s, holds for 6 s, then falls back
    /// to 0 over 1.1 s.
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
        yield return new WaitForSeconds(6f);
        storyText.color = new Color(1, 1, 1, 0.8f);
        yield return new WaitForSeconds(0.22f);
        storyText.color = new Color(1, 1, 1, 0.6f);
        yield return new WaitForSeconds(0.22f);
        storyText.color = new Color(1, 1, 1, 0.4f);
        yield return new WaitForSeconds(0.22f);
        storyText.color = new Color(1, 1, 1, 0.2f);
        yield return new WaitForSeconds(0.22f);
        storyText.color = new Color(1, 1, 1, 0f);
    }

    /// <summary>
    /// Chat counterpart of EndText, with a 1.7 s delay.
    /// </summary>
    IEnumerator EndChatText()
    {
        yield return new WaitForSeconds(1.7f);
        chatTextDone = true;
        chatTextNumber++;
    }

    /// <summary>
    /// Runs the same setup as StartLevel after a 0.25 s delay. Because StartLevel checks skipStory
    /// before doing anything, a skip made before its 28.6 s wait ends leaves this as the only
    /// setup.
    /// </summary>
    IEnumerator StorySkipStart()
    {
        yield return new WaitForSeconds(0.25f);
        holdToSkip.SetActive(false);
        IntroloopPlayer.Instance.Play(lvl2Song);
        if (this.gameObject.GetComponent<LevelController>().player1Dead == false)
        {
            player1.SetActive(true);
        }
        if (this.gameObject.GetComponent<LevelController>().player2Dead == false)
        {
            player2.SetActive(true);
        }
        this.gameObject.GetComponent<LevelController>().storyActive = false;
        storyText.gameObject.SetActive(false);
        storyTextBG.SetActive(false);
        cameraRight = true;
        targetPosition = new Vector3(-8.25f, 4.44f, -10f);
        stopMove = false;
        StartCoroutine(Timer());
        // Starts the first scroll, which ends in the first fight.
        StartCoroutine(CameraControl());
    }

    /// <summary>
    /// The 28.6 s wait covers the whole StartStory sequence traced in Start.
    /// </summary>
    IEnumerator StartLevel()
    {
        yield return new WaitForSeconds(28.6f);
        if (this.gameObject.GetComponent<LevelController>().skipStory == false)
        {
            IntroloopPlayer.Instance.Play(lvl2Song);
            holdToSkip.SetActive(false);
            if (this.gameObject.GetComponent<LevelController>().player1Dead == false)
            {
                player1.SetActive(true);
            }
            if (this.gameObject.GetComponent<LevelController>().player2Dead == false)
            {
                player2.SetActive(true);
            }
            this.gameObject.GetComponent<LevelController>().storyActive = false;
            storyText.gameObject.SetActive(false);
            storyTextBG.SetActive(false);
            cameraRight = true;
            targetPosition = new Vector3(-8.25f, 4.44f, -10f);
            stopMove = false;
            StartCoroutine(Timer());
            StartCoroutine(CameraControl());
        }
    }

    /// <summary>
    /// Loads the scene that follows the current one in build order, so this level's scene must have
    /// a next entry in the build list.
    /// </summary>
    IEnumerator StartNextLevel()
    {
        yield return new WaitForSeconds(5);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    /// <summary>
    /// The boss object is activated as the first scroll begins. At 1.3 units per second, the 4.6 s
    /// scroll moves the camera about 5.98 units before the archer and lancer appear.
    /// </summary>
    IEnumerator CameraControl()
    {
        boss.SetActive(true);
        yield return new WaitForSeconds(4.6f);
        cameraRight = false;
        stopMove = true;
        StartFirstFight();
    }

    /// <summary>
    /// Each CameraControl from 2 to 5 shows the arrow and starts this coroutine, so the arrow is
    /// hidden 4.6 s into every scroll.
    /// </summary>
    IEnumerator DisableGoArrow()
    {
        yield return new WaitForSeconds(4.6f);
        goArrow.SetActive(false);
    }

    void StartFirstFight()
    {
        archer1.SetActive(true);
        patlancer1.SetActive(true);
    }

    /// <summary>
    /// The scroll lasts 22 s, about 28.6 units at 1.3 units per second, before the second group is
    /// activated.
    /// </summary>
    IEnumerator CameraControl2()
    {
        StartCoroutine(SpawnBat1());
        firstFightEnded = true;
        cameraRight = true;
        goArrow.SetActive(true);
        StartCoroutine(DisableGoArrow());
        yield return new WaitForSeconds(22);
        cameraRight = false;
        stopMove = true;
        StartSecondFight();
    }

    /// <summary>
    /// Activates patDevil1 4.4 s after the second scroll begins, while the camera is still moving.
    /// </summary>
    IEnumerator SpawnBat1()
    {
        yield return new WaitForSeconds(4.4f);
        patDevil1.SetActive(true);
    }

    void StartSecondFight()
    {
        patLancer2.SetActive(true);
        devilMage1.SetActive(true);
    }

    /// <summary>
    /// The scroll lasts 18 s, about 23.4 units, then StartThirdFight spaces its two warriors 2 s
    /// apart.
    /// </summary>
    IEnumerator CameraControl3()
    {
        StartCoroutine(SpawnBats());
        secondFightEnded = true;
        cameraRight = true;
        goArrow.SetActive(true);
        StartCoroutine(DisableGoArrow());
        yield return new WaitForSeconds(18);
        cameraRight = false;
        stopMove = true;
        StartCoroutine(StartThirdFight());
    }

    /// <summary>
    /// The two bats are activated 6 s and 6.2 s into the third scroll.
    /// </summary>
    IEnumerator SpawnBats()
    {
        yield return new WaitForSeconds(6);
        bat1.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        bat2.SetActive(true);
    }

    IEnumerator StartThirdFight()
    {
        skelWarrior2.SetActive(true);
        yield return new WaitForSeconds(2);
        skelWarrior1.SetActive(true);
    }

    /// <summary>
    /// The scroll lasts 21 s, about 27.3 units, then three enemies are activated at once by
    /// StartFourthFight.
    /// </summary>
    IEnumerator CameraControl4()
    {
        StartCoroutine(SpawnDevils());
        thirdFightEnded = true;
        cameraRight = true;
        goArrow.SetActive(true);
        StartCoroutine(DisableGoArrow());
        yield return new WaitForSeconds(21);
        cameraRight = false;
        stopMove = true;
        StartFourthFight();
    }

    /// <summary>
    /// The two patrol devils are activated 6 s and 6.2 s into the fourth scroll.
    /// </summary>
    IEnumerator SpawnDevils()
    {
        yield return new WaitForSeconds(6);
        patDevil2.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        patDevil3.SetActive(true);
    }

    void StartFourthFight()
    {
        devilMage2.SetActive(true);
        patLancer3.SetActive(true);
        viking3.SetActive(true);
    }

    /// <summary>
    /// The longest scroll, 32.4 s or about 42.1 units. Two timed spawns run during it, and the boss
    /// fight starts when it ends.
    /// </summary>
    IEnumerator CameraControl5()
    {
        StartCoroutine(SpawnPats());
        StartCoroutine(SpawnEndWarrior());
        fourthFightEnded = true;
        cameraRight = true;
        goArrow.SetActive(true);
        StartCoroutine(DisableGoArrow());
        yield return new WaitForSeconds(32.4f);
        cameraRight = false;
        stopMove = true;
        StartCoroutine(StartBossFight());
    }

    /// <summary>
    /// At 11 s the end warrior is activated and moveNPCBoss is set for any component that watches
    /// it.
    /// </summary>
    IEnumerator SpawnEndWarrior()
    {
        yield return new WaitForSeconds(11);
        endWarrior.SetActive(true);
        moveNPCBoss = true;
    }

    /// <summary>
    /// Activates patDevil4 at 3 s and bat3 at 3.2 s into the last scroll.
    /// </summary>
    IEnumerator SpawnPats()
    {
        yield return new WaitForSeconds(3);
        patDevil4.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        bat3.SetActive(true);
    }

    IEnumerator StartBossFight()
    {

        yield return new WaitForSeconds(0.5f);
        p1UI.SetActive(false);
        p2UI.SetActive(false);
        scoreBG.SetActive(false);
        scoreText1.SetActive(false);
        chatTextGO.SetActive(true);
        chatCanvas.SetActive(true);
        portrait.GetComponent<SpriteRenderer>().sprite = bossPort;
        StartCoroutine(AnimateChatText("I've enjoyed watching you come this\r\nfar."));
        yield return new WaitForSeconds(6);
        StartCoroutine(AnimateChatText("It has been a fun little game but\r\nit ends here."));
        yield return new WaitForSeconds(6);
        bossFightStart = true;
        if (this.gameObject.GetComponent<LevelController>().player1Dead == false)
        {
            p1UI.SetActive(true);
        }
        if (this.gameObject.GetComponent<LevelController>().player2Dead == false)
        {
            p2UI.SetActive(true);
        }
        chatText.text = "";
        IntroloopPlayer.Instance.Play(bossSong);
        scoreBG.SetActive(true);
        scoreText1.SetActive(true);
        chatTextGO.SetActive(false);
        chatCanvas.SetActive(false);
        this.gameObject.GetComponent<LevelController>().playersStop = false;
    }



    /// <summary>
    /// Worked example: HP of 60 and 40 gives a health score of 1000. A time of 220 gives 750, and
    /// with a current score of 3000 the stage score is 4750.
    /// </summary>
    IEnumerator EndLevel()
    {
        bossFightEnded = true;
        healthScore = (this.gameObject.GetComponent<LevelController>().player1HP + this.gameObject.GetComponent<LevelController>().player2HP) * 10;


        // Each bound is inclusive: 215 s still earns 1000, 216 s earns 750, and anything past 300
        // s earns 0.
        if (time <= 215)
        {
            timeScore = 1000;
        }
        else if (time <= 225)
        {
            timeScore = 750;
        }
        else if (time <= 255)
        {
            timeScore = 500;
        }
        else if (time <= 275)
        {
            timeScore = 250;
        }
        else if (time <= 300)
        {
            timeScore = 100;
        }
        else
        {
            timeScore = 0;
        }
        stageScore = this.gameObject.GetComponent<LevelController>().currentScore + healthScore + timeScore;
        // Requires an object named MainMenuController in the loaded scenes; the total shown later
        // is computed here, before the wait.
        totalScore = GameObject.Find("MainMenuController").GetComponent<MainMenuController>().totalScore + stageScore;

        yield return new WaitForSeconds(1.25f);
        IntroloopPlayer.Instance.Stop();
        IntroloopPlayer.Instance.Play(victorySong);
        // The achievement is set and stored only when the Steam manager has initialized; otherwise
        // the step is skipped silently.
        if (SteamManager.Initialized)
        {
            SteamUserStats.SetAchievement("ACH_MAGE");
            SteamUserStats.StoreStats();
        }
        // Fades the background in from 0.2 to full alpha in 0.15 s steps before the results panel
        // appears.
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
        bgFull.SetActive(true);
        scoreText1.SetActive(false);
        stoneDestText.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        // Adds the stage score to the running total after about 1.85 s of waiting, so the shown
        // TOTAL SCORE matches this sum unless the total changed in between.
        GameObject.Find("MainMenuController").GetComponent<MainMenuController>().totalScore = GameObject.Find("MainMenuController").GetComponent<MainMenuController>().totalScore + stageScore;
        scoreText2.gameObject.SetActive(true);
        scoreText2.text = "SCORE: " + this.gameObject.GetComponent<LevelController>().currentScore;
        // Each results line appears 1 s after the one before, with the same score sound played for
        // each.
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
        // Set only after every results line and the continue prompt are shown.
        this.gameObject.GetComponent<LevelController>().levelEnded = true;
    }
}
