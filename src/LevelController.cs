/*
 * Runs one level's player HUD and game-over flow for one or two players. Start reads which players
 * are already dead from the scene object named "MainMenuController", then starts a set of
 * coroutines that each wait 0.25 seconds, do their work and start themselves again. Those loops
 * redraw the heart and ult-bar sprites from the HP and charge fields and write new deaths back
 * into MainMenuController. When every player that counts is dead, the game-over screen plays.
 * Pausing freezes time through Time.timeScale, and Escape while paused banks the score, saves a
 * high score and loads build index 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using E7.Introloop;

public class LevelController : MonoBehaviour
{
    /// <summary>
    /// Start shows or hides each player's HUD root according to that player's dead flag in
    /// MainMenuController.
    /// </summary>
    public GameObject player2UI;
    public GameObject player1UI;
    /// <summary>
    /// Start overwrites this with a lookup by name. PauseUnPause then calls its AudioController's
    /// PauseIn and PauseOut.
    /// </summary>
    public GameObject audioController;

    public Text score;
    /// <summary>
    /// UpdateScoreAndDeath writes this to the score text every 0.25 seconds. Pressing Escape while
    /// paused adds it to MainMenuController.totalScore.
    /// </summary>
    public int currentScore;
    public int arrowSelection;
    /// <summary>
    /// StopGo polls this field every 0.25 seconds. Once it reads false, that StopGo object switches
    /// itself to the "GO" tag.
    /// </summary>
    public bool playersStop;

    /// <summary>
    /// Five fill levels for a single heart, from full down to empty. Each step is worth 5 HP in the
    /// heart loops.
    /// </summary>
    public Sprite fullHeart;
    public Sprite threeHeart;
    public Sprite halfHeart;
    public Sprite quarterHeart;
    public Sprite emptyHeart;

    /// <summary>
    /// Eleven ult-bar images in steps of ten, chosen from p1UltCharge or p2UltCharge.
    /// </summary>
    public Sprite ultBar0;
    public Sprite ultBar10;
    public Sprite ultBar20;
    public Sprite ultBar30;
    public Sprite ultBar40;
    public Sprite ultBar50;
    public Sprite ultBar60;
    public Sprite ultBar70;
    public Sprite ultBar80;
    public Sprite ultBar90;
    public Sprite ultBar100;

    public bool tinkFlipped;

    //Player Heart References
    public GameObject p1Heart1;
    public GameObject p1Heart2;
    public GameObject p1Heart3;
    public GameObject p1Heart4;
    public GameObject p2Heart1;
    public GameObject p2Heart2;
    public GameObject p2Heart3;
    public GameObject p2Heart4;

    public GameObject p1UltBar;
    public GameObject p2UltBar;

    /// <summary>
    /// Read as a 0–100 scale. A value above 99 shows the full bar, and anything not above 9 shows
    /// the empty bar.
    /// </summary>
    public float p1UltCharge;
    public float p2UltCharge;

    /// <summary>
    /// Starts at 1 and becomes 2 only when Start finds player 2 alive. Start never sets it back to
    /// 1.
    /// </summary>
    public int players = 1; //1 or 2
    public int enemiesDead;

    /// <summary>
    /// HP runs from 0 to 80 and Start sets it to 80. The four hearts hold 20 HP each, and every 5
    /// HP is a quarter heart.
    /// </summary>
    public int player1HP;
    public int player2HP;
    /// <summary>
    /// Start sets these for a player who enters the level already dead. UpdateScoreAndDeath copies
    /// a true value into MainMenuController once.
    /// </summary>
    public bool player1Dead;
    public bool player2Dead;

    /// <summary>
    /// Set at once by PauseGame, but cleared 0.2 seconds after unPauseGame runs, through
    /// PauseFalse.
    /// </summary>
    public bool isPaused;
    public bool skipStory;
    public bool storyActive;
    public bool levelEnded;
    public bool startEndScene;

    public GameObject mainMenu;
    public GameObject pauseMenu;
    public Button resumeButton;

    public bool gameActive;
    /// <summary>
    /// Not used: the game-over start is guarded by gameEnd.
    /// </summary>
    bool startGameOver;

    /// <summary>
    /// These latch after the matching dead flag has been copied to MainMenuController, so the copy
    /// happens only once per player.
    /// </summary>
    bool startp1Dead;
    bool startp2Dead;
    /// <summary>
    /// Latches when GameOver starts, so the 0.25-second loop can't start a second game-over
    /// sequence.
    /// </summary>
    bool gameEnd;

    public bool stoneDestroyed;

    public GameObject goverText;
    public GameObject goverBG;
    public IntroloopAudio goverSong;
    public Text retryText;
    public GameObject mmText;
    public GameObject goverArrow;



    // Start is called before the first frame update
    void Start()
    {
        // Both lookups are by exact object name. If MainMenuController is missing, the
        // GetComponent calls below fail on a null reference.
        audioController = GameObject.Find("AudioController");
        mainMenu = GameObject.Find("MainMenuController");
        // Started before the HP branches below. Its first check runs 0.25 seconds later, after
        // both players' HP and dead flags have been set.
        StartCoroutine(UpdateScoreAndDeath());
        // A player marked dead before the level starts gets 0 HP, a hidden HUD and no heart or
        // ult-bar loops, so their sprites are never updated.
        if (!mainMenu.GetComponent<MainMenuController>().p1Dead)
        {
            player1HP = 80;
            player1UI.SetActive(true);
            StartCoroutine(UpdatePlayer1Hearts());
            StartCoroutine(UpdateP1UltBar());
        } else
        {
            player1UI.SetActive(false);
            player1HP = 0;
            player1Dead = true;
        }
        if (!mainMenu.GetComponent<MainMenuController>().p2Dead)
        {
            // players is only ever raised here. Single-player runs, where p2Dead is true, stay at
            // the default 1.
            players = 2;
            player2HP = 80;
            player2UI.SetActive(true);
            StartCoroutine(UpdatePlayer2Hearts());
            StartCoroutine(UpdateP2UltBar());
        } else
        {
            player2UI.SetActive(false);
            player2HP = 0;
            player2Dead = true;
        }


    }

    // Update is called once per frame
    void Update()
    {
        // After the tally, a Jump press of either player lets the level camera load the next scene.
        if (levelEnded && (Rewired.ReInput.players.GetPlayer(0).GetButtonDown("Jump") || Rewired.ReInput.players.GetPlayer(1).GetButtonDown("Jump")))
            startEndScene = true;
        // Escape does nothing unless the game is paused. Resuming goes through PauseUnPause
        // instead.
        if (Input.GetKeyDown("escape") == true)
        {
            if (isPaused)
            {
                // Restores normal time before the scene change, because Time.timeScale keeps its
                // value across scene loads.
                Time.timeScale = 1;
                // totalScore is added to before the high-score comparison. For example, a
                // totalScore of 300 plus currentScore 120 becomes 420, which is then compared with
                // the stored high score.
                mainMenu.GetComponent<MainMenuController>().totalScore += currentScore;
                // Multiplayer runs keep their best total under "p2Score" and single-player runs
                // under "p1Score". Each is written only when the new total beats the high score
                // held by MainMenuController.
                if (mainMenu.GetComponent<MainMenuController>().multiplayer)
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

                // Writes the PlayerPrefs change to storage before the scene is replaced.
                PlayerPrefs.Save();

                // Destroys the same object whose dead flags, totalScore and extraLife the rest of
                // this class reads, and only then loads build index 1.
                Destroy(GameObject.Find("MainMenuController"));
                SceneManager.LoadScene(1);
            }

        }
    }



    /// <summary>
    /// Refreshes the score label, copies new deaths into MainMenuController, and decides whether
    /// the run is over. It reads the dead flags back from MainMenuController rather than from the
    /// local fields. That way, a player who entered the level already dead also counts toward game
    /// over.
    /// </summary>
    IEnumerator UpdateScoreAndDeath()
    {
        yield return new WaitForSeconds(0.25f);
        score.text = "SCORE: " + currentScore;
        if (player1Dead && !startp1Dead)
        {
            startp1Dead = true;
            mainMenu.GetComponent<MainMenuController>().p1Dead = true;
        }
        if (player2Dead && !startp2Dead)
        {
            startp2Dead = true;
            mainMenu.GetComponent<MainMenuController>().p2Dead = true;
        }
        // In multiplayer both players must be dead. Otherwise player 1 dying is enough, and p2Dead
        // is ignored.
        if (mainMenu.GetComponent<MainMenuController>().multiplayer)
        {
            if (mainMenu.GetComponent<MainMenuController>().p1Dead && mainMenu.GetComponent<MainMenuController>().p2Dead && !gameEnd)
            {
                gameEnd = true;
                StartCoroutine(GameOver());
            }
        } else
        {
            if (mainMenu.GetComponent<MainMenuController>().p1Dead && !gameEnd)
            {
                gameEnd = true;
                StartCoroutine(GameOver());
            }
        }

        // Starts a fresh run of this coroutine rather than looping inside it. WaitForSeconds uses
        // scaled time, so while Time.timeScale is 0 the chain waits and does nothing.
        StartCoroutine(UpdateScoreAndDeath());
    }

    /// <summary>
    /// Chooses heart sprites by testing player1HP from the top down in 5 HP bands. Heart1 empties
    /// first and Heart4 last. For example, HP 48 fails "&gt; 50" and passes "&gt; 45", giving
    /// Heart4 and Heart3 full, Heart2 half and Heart1 empty. HP exactly 75 falls into the "&gt; 70"
    /// band, so Heart1 shows three quarters.
    /// </summary>
    IEnumerator UpdatePlayer1Hearts()
    {

        yield return new WaitForSeconds(0.25f);

        // Player 1 Health Bar UI

        if (player1HP > 75)
        {
            p1Heart4.GetComponent<SpriteRenderer>().sprite = fullHeart;
            p1Heart3.GetComponent<SpriteRenderer>().sprite = fullHeart;
            p1Heart2.GetComponent<SpriteRenderer>().sprite = fullHeart;
            p1Heart1.GetComponent<SpriteRenderer>().sprite = fullHeart;
        }
        else if (player1HP > 70)
        {
            p1Heart4.GetComponent<SpriteRenderer>().sprite = fullHeart;
            p1Heart3.GetComponent<SpriteRenderer>().sprite = fullHeart;
            p1Heart2.GetComponent<SpriteRenderer>().sprite = fullHeart;
            p1Heart1.GetComponent<SpriteRenderer>().sprite = threeHeart;
        }
        else if (player1HP > 65)
        {
            p1Heart4.GetComponent<SpriteRenderer>().sprite = fullHeart;
            p1Heart3.GetComponent<SpriteRenderer>().sprite = fullHeart;
            p1Heart2.GetComponent<SpriteRenderer>().sprite = fullHeart;
            p1Heart1.GetComponent<SpriteRenderer>().sprite = halfHeart;
        }
        else if (player1HP > 60)
        {
            p1Heart4.GetComponent<SpriteRenderer>().sprite = fullHeart;
            p1Heart3.GetComponent<SpriteRenderer>().sprite = fullHeart;
            p1Heart2.GetComponent<SpriteRenderer>().sprite = fullHeart;
            p1Heart1.GetComponent<SpriteRenderer>().sprite = quarterHeart;
        }
        else if (player1HP > 55)
        {
            p1Heart4.GetComponent<SpriteRenderer>().sprite = fullHeart;
            p1Heart3.GetComponent<SpriteRenderer>().sprite = fullHeart;
            p1Heart2.GetComponent<SpriteRenderer>().sprite = fullHeart;
            p1Heart1.GetComponent<SpriteRenderer>().sprite = emptyHeart;
        }
        else if (player1HP > 50)
        {
            p1Heart4.GetComponent<SpriteRenderer>().sprite = fullHeart;
            p1Heart3.GetComponent<SpriteRenderer>().sprite = fullHeart;
            p1Heart2.GetComponent<SpriteRenderer>().sprite = threeHeart;
            p1Heart1.GetComponent<SpriteRenderer>().sprite = emptyHeart;
        }
        else if (player1HP > 45)
        {
            p1Heart4.GetComponent<SpriteRenderer>().sprite = fullHeart;
            p1Heart3.GetComponent<SpriteRenderer>().sprite = fullHeart;
            p1Heart2.GetComponent<SpriteRenderer>().sprite = halfHeart;
            p1Heart1.GetComponent<SpriteRenderer>().sprite = emptyHeart;
        }
        else if (player1HP > 40)
        {
            p1Heart4.GetComponent<SpriteRenderer>().sprite = fullHeart;
            p1Heart3.GetComponent<SpriteRenderer>().sprite = fullHeart;
            p1Heart2.GetComponent<SpriteRenderer>().sprite = quarterHeart;
            p1Heart1.GetComponent<SpriteRenderer>().sprite = emptyHeart;
        }
        else if (player1HP > 35)
        {
            p1Heart4.GetComponent<SpriteRenderer>().sprite = fullHeart;
            p1Heart3.GetComponent<SpriteRenderer>().sprite = fullHeart;
            p1Heart2.GetComponent<SpriteRenderer>().sprite = emptyHeart;
            p1Heart1.GetComponent<SpriteRenderer>().sprite = emptyHeart;
        }
        else if (player1HP > 30)
        {
            p1Heart4.GetComponent<SpriteRenderer>().sprite = fullHeart;
            p1Heart3.GetComponent<SpriteRenderer>().sprite = threeHeart;
            p1Heart2.GetComponent<SpriteRenderer>().sprite = emptyHeart;
            p1Heart1.GetComponent<SpriteRenderer>().sprite = emptyHeart;
        }
        else if (player1HP > 25)
        {
            p1Heart4.GetComponent<SpriteRenderer>().sprite = fullHeart;
            p1Heart3.GetComponent<SpriteRenderer>().sprite = halfHeart;
            p1Heart2.GetComponent<SpriteRenderer>().sprite = emptyHeart;
            p1Heart1.GetComponent<SpriteRenderer>().sprite = emptyHeart;
        }
        else if (player1HP > 20)
        {
            p1Heart4.GetComponent<SpriteRenderer>().sprite = fullHeart;
            p1Heart3.GetComponent<SpriteRenderer>().sprite = quarterHeart;
            p1Heart2.GetComponent<SpriteRenderer>().sprite = emptyHeart;
            p1Heart1.GetComponent<SpriteRenderer>().sprite = emptyHeart;
        }
        else if (player1HP > 15)
        {
            p1Heart4.GetComponent<SpriteRenderer>().sprite = fullHeart;
            p1Heart3.GetComponent<SpriteRenderer>().sprite = emptyHeart;
            p1Heart2.GetComponent<SpriteRenderer>().sprite = emptyHeart;
            p1Heart1.GetComponent<SpriteRenderer>().sprite = emptyHeart;
        }
        else if (player1HP > 10)
        {
            p1Heart4.GetComponent<SpriteRenderer>().sprite = threeHeart;
            p1Heart3.GetComponent<SpriteRenderer>().sprite = emptyHeart;
            p1Heart2.GetComponent<SpriteRenderer>().sprite = emptyHeart;
            p1Heart1.GetComponent<SpriteRenderer>().sprite = emptyHeart;
        }
        else if (player1HP > 5)
        {
            p1Heart4.GetComponent<SpriteRenderer>().sprite = halfHeart;
            p1Heart3.GetComponent<SpriteRenderer>().sprite = emptyHeart;
            p1Heart2.GetComponent<SpriteRenderer>().sprite = emptyHeart;
            p1Heart1.GetComponent<SpriteRenderer>().sprite = emptyHeart;
        }
        else if (player1HP > 0)
        {
            p1Heart4.GetComponent<SpriteRenderer>().sprite = quarterHeart;
            p1Heart3.GetComponent<SpriteRenderer>().sprite = emptyHeart;
            p1Heart2.GetComponent<SpriteRenderer>().sprite = emptyHeart;
            p1Heart1.GetComponent<SpriteRenderer>().sprite = emptyHeart;
        }
        else if (player1HP <= 0)
        {
            // The only values left after "> 0" fails, so zero and any negative HP both show four
            // empty hearts.
            p1Heart4.GetComponent<SpriteRenderer>().sprite = emptyHeart;
            p1Heart3.GetComponent<SpriteRenderer>().sprite = emptyHeart;
            p1Heart2.GetComponent<SpriteRenderer>().sprite = emptyHeart;
            p1Heart1.GetComponent<SpriteRenderer>().sprite = emptyHeart;
        }

        // Starts the next pass in the same chain, so the hearts are redrawn every 0.25 seconds of
        // unpaused time.
        StartCoroutine(UpdatePlayer1Hearts());
    }

    /// <summary>
    /// Chooses one of eleven bar images from the float charge, checking the highest bands first.
    /// For example, 55.5 passes "&gt; 49" and shows ultBar50. Exactly 99 fails "&gt; 99" and shows
    /// ultBar90, while 9.5 passes "&gt; 9" and shows ultBar10.
    /// </summary>
    IEnumerator UpdateP1UltBar()
    {
        yield return new WaitForSeconds(0.25f);

        if (p1UltCharge > 99)
        {
            p1UltBar.GetComponent<SpriteRenderer>().sprite = ultBar100;
        }
        else if (p1UltCharge > 89)
        {
            p1UltBar.GetComponent<SpriteRenderer>().sprite = ultBar90;
        }
        else if (p1UltCharge > 79)
        {
            p1UltBar.GetComponent<SpriteRenderer>().sprite = ultBar80;
        }
        else if (p1UltCharge > 69)
        {
            p1UltBar.GetComponent<SpriteRenderer>().sprite = ultBar70;
        }
        else if (p1UltCharge > 59)
        {
            p1UltBar.GetComponent<SpriteRenderer>().sprite = ultBar60;
        }
        else if (p1UltCharge > 49)
        {
            p1UltBar.GetComponent<SpriteRenderer>().sprite = ultBar50;
        }
        else if (p1UltCharge > 39)
        {
            p1UltBar.GetComponent<SpriteRenderer>().sprite = ultBar40;
        }
        else if (p1UltCharge > 29)
        {
            p1UltBar.GetComponent<SpriteRenderer>().sprite = ultBar30;
        }
        else if (p1UltCharge > 19)
        {
            p1UltBar.GetComponent<SpriteRenderer>().sprite = ultBar20;
        }
        else if (p1UltCharge > 9)
        {
            p1UltBar.GetComponent<SpriteRenderer>().sprite = ultBar10;
        }
        else
        {
            p1UltBar.GetComponent<SpriteRenderer>().sprite = ultBar0;
        }

        // Starts the next pass in the same chain, so the bar is redrawn every 0.25 seconds of
        // unpaused time.
        StartCoroutine(UpdateP1UltBar());
    }

    /// <summary>
    /// Uses the same 5 HP bands and heart order as UpdatePlayer1Hearts, applied to player2HP and
    /// the p2Heart objects. Start launches it only when player 2 begins the level alive.
    /// </summary>
    IEnumerator UpdatePlayer2Hearts()
    {
        yield return new WaitForSeconds(0.25f);

        // Player 2 Health Bar UI

        if (player2HP > 75)
        {
            p2Heart4.GetComponent<SpriteRenderer>().sprite = fullHeart;
            p2Heart3.GetComponent<SpriteRenderer>().sprite = fullHeart;
            p2Heart2.GetComponent<SpriteRenderer>().sprite = fullHeart;
            p2Heart1.GetComponent<SpriteRenderer>().sprite = fullHeart;
        }
        else if (player2HP > 70)
        {
            p2Heart4.GetComponent<SpriteRenderer>().sprite = fullHeart;
            p2Heart3.GetComponent<SpriteRenderer>().sprite = fullHeart;
            p2Heart2.GetComponent<SpriteRenderer>().sprite = fullHeart;
            p2Heart1.GetComponent<SpriteRenderer>().sprite = threeHeart;
        }
        else if (player2HP > 65)
        {
            p2Heart4.GetComponent<SpriteRenderer>().sprite = fullHeart;
            p2Heart3.GetComponent<SpriteRenderer>().sprite = fullHeart;
            p2Heart2.GetComponent<SpriteRenderer>().sprite = fullHeart;
            p2Heart1.GetComponent<SpriteRenderer>().sprite = halfHeart;
        }
        else if (player2HP > 60)
        {
            p2Heart4.GetComponent<SpriteRenderer>().sprite = fullHeart;
            p2Heart3.GetComponent<SpriteRenderer>().sprite = fullHeart;
            p2Heart2.GetComponent<SpriteRenderer>().sprite = fullHeart;
            p2Heart1.GetComponent<SpriteRenderer>().sprite = quarterHeart;
        }
        else if (player2HP > 55)
        {
            p2Heart4.GetComponent<SpriteRenderer>().sprite = fullHeart;
            p2Heart3.GetComponent<SpriteRenderer>().sprite = fullHeart;
            p2Heart2.GetComponent<SpriteRenderer>().sprite = fullHeart;
            p2Heart1.GetComponent<SpriteRenderer>().sprite = emptyHeart;
        }
        else if (player2HP > 50)
        {
            p2Heart4.GetComponent<SpriteRenderer>().sprite = fullHeart;
            p2Heart3.GetComponent<SpriteRenderer>().sprite = fullHeart;
            p2Heart2.GetComponent<SpriteRenderer>().sprite = threeHeart;
            p2Heart1.GetComponent<SpriteRenderer>().sprite = emptyHeart;
        }
        else if (player2HP > 45)
        {
            p2Heart4.GetComponent<SpriteRenderer>().sprite = fullHeart;
            p2Heart3.GetComponent<SpriteRenderer>().sprite = fullHeart;
            p2Heart2.GetComponent<SpriteRenderer>().sprite = halfHeart;
            p2Heart1.GetComponent<SpriteRenderer>().sprite = emptyHeart;
        }
        else if (player2HP > 40)
        {
            p2Heart4.GetComponent<SpriteRenderer>().sprite = fullHeart;
            p2Heart3.GetComponent<SpriteRenderer>().sprite = fullHeart;
            p2Heart2.GetComponent<SpriteRenderer>().sprite = quarterHeart;
            p2Heart1.GetComponent<SpriteRenderer>().sprite = emptyHeart;
        }
        else if (player2HP > 35)
        {
            p2Heart4.GetComponent<SpriteRenderer>().sprite = fullHeart;
            p2Heart3.GetComponent<SpriteRenderer>().sprite = fullHeart;
            p2Heart2.GetComponent<SpriteRenderer>().sprite = emptyHeart;
            p2Heart1.GetComponent<SpriteRenderer>().sprite = emptyHeart;
        }
        else if (player2HP > 30)
        {
            p2Heart4.GetComponent<SpriteRenderer>().sprite = fullHeart;
            p2Heart3.GetComponent<SpriteRenderer>().sprite = threeHeart;
            p2Heart2.GetComponent<SpriteRenderer>().sprite = emptyHeart;
            p2Heart1.GetComponent<SpriteRenderer>().sprite = emptyHeart;
        }
        else if (player2HP > 25)
        {
            p2Heart4.GetComponent<SpriteRenderer>().sprite = fullHeart;
            p2Heart3.GetComponent<SpriteRenderer>().sprite = halfHeart;
            p2Heart2.GetComponent<SpriteRenderer>().sprite = emptyHeart;
            p2Heart1.GetComponent<SpriteRenderer>().sprite = emptyHeart;
        }
        else if (player2HP > 20)
        {
            p2Heart4.GetComponent<SpriteRenderer>().sprite = fullHeart;
            p2Heart3.GetComponent<SpriteRenderer>().sprite = quarterHeart;
            p2Heart2.GetComponent<SpriteRenderer>().sprite = emptyHeart;
            p2Heart1.GetComponent<SpriteRenderer>().sprite = emptyHeart;
        }
        else if (player2HP > 15)
        {
            p2Heart4.GetComponent<SpriteRenderer>().sprite = fullHeart;
            p2Heart3.GetComponent<SpriteRenderer>().sprite = emptyHeart;
            p2Heart2.GetComponent<SpriteRenderer>().sprite = emptyHeart;
            p2Heart1.GetComponent<SpriteRenderer>().sprite = emptyHeart;
        }
        else if (player2HP > 10)
        {
            p2Heart4.GetComponent<SpriteRenderer>().sprite = threeHeart;
            p2Heart3.GetComponent<SpriteRenderer>().sprite = emptyHeart;
            p2Heart2.GetComponent<SpriteRenderer>().sprite = emptyHeart;
            p2Heart1.GetComponent<SpriteRenderer>().sprite = emptyHeart;
        }
        else if (player2HP > 5)
        {
            p2Heart4.GetComponent<SpriteRenderer>().sprite = halfHeart;
            p2Heart3.GetComponent<SpriteRenderer>().sprite = emptyHeart;
            p2Heart2.GetComponent<SpriteRenderer>().sprite = emptyHeart;
            p2Heart1.GetComponent<SpriteRenderer>().sprite = emptyHeart;
        }
        else if (player2HP > 0)
        {
            p2Heart4.GetComponent<SpriteRenderer>().sprite = quarterHeart;
            p2Heart3.GetComponent<SpriteRenderer>().sprite = emptyHeart;
            p2Heart2.GetComponent<SpriteRenderer>().sprite = emptyHeart;
            p2Heart1.GetComponent<SpriteRenderer>().sprite = emptyHeart;
        }
        else if (player2HP <= 0)
        {
            p2Heart4.GetComponent<SpriteRenderer>().sprite = emptyHeart;
            p2Heart3.GetComponent<SpriteRenderer>().sprite = emptyHeart;
            p2Heart2.GetComponent<SpriteRenderer>().sprite = emptyHeart;
            p2Heart1.GetComponent<SpriteRenderer>().sprite = emptyHeart;
        }

        // Starts the next pass in the same chain, every 0.25 seconds of unpaused time.
        StartCoroutine(UpdatePlayer2Hearts());
    }

    /// <summary>
    /// Uses the same bands as UpdateP1UltBar, applied to p2UltCharge and p2UltBar.
    /// </summary>
    IEnumerator UpdateP2UltBar()
    {
        yield return new WaitForSeconds(0.25f);

        if (p2UltCharge > 99)
        {
            p2UltBar.GetComponent<SpriteRenderer>().sprite = ultBar100;
        }
        else if (p2UltCharge > 89)
        {
            p2UltBar.GetComponent<SpriteRenderer>().sprite = ultBar90;
        }
        else if (p2UltCharge > 79)
        {
            p2UltBar.GetComponent<SpriteRenderer>().sprite = ultBar80;
        }
        else if (p2UltCharge > 69)
        {
            p2UltBar.GetComponent<SpriteRenderer>().sprite = ultBar70;
        }
        else if (p2UltCharge > 59)
        {
            p2UltBar.GetComponent<SpriteRenderer>().sprite = ultBar60;
        }
        else if (p2UltCharge > 49)
        {
            p2UltBar.GetComponent<SpriteRenderer>().sprite = ultBar50;
        }
        else if (p2UltCharge > 39)
        {
            p2UltBar.GetComponent<SpriteRenderer>().sprite = ultBar40;
        }
        else if (p2UltCharge > 29)
        {
            p2UltBar.GetComponent<SpriteRenderer>().sprite = ultBar30;
        }
        else if (p2UltCharge > 19)
        {
            p2UltBar.GetComponent<SpriteRenderer>().sprite = ultBar20;
        }
        else if (p2UltCharge > 9)
        {
            p2UltBar.GetComponent<SpriteRenderer>().sprite = ultBar10;
        }
        else
        {
            p2UltBar.GetComponent<SpriteRenderer>().sprite = ultBar0;
        }

        // Starts the next pass in the same chain, every 0.25 seconds of unpaused time.
        StartCoroutine(UpdateP2UltBar());
    }

    /// <summary>
    /// Toggles the pause state using isPaused. When pausing, the audio fade-in call comes before
    /// time stops. When resuming, time restarts before PauseOut is called. The cursor is shown only
    /// while the menu is open.
    /// </summary>
    public void PauseUnPause()
    {
        if (isPaused)
        {
            unPauseGame();
            audioController.GetComponent<AudioController>().PauseOut();
            Cursor.visible = false;
        } else
        {
            audioController.GetComponent<AudioController>().PauseIn();
            PauseGame();
            Cursor.visible = true;
        }
    }

    /// <summary>
    /// Opens the pause menu and gives resumeButton UI focus. Setting Time.timeScale to 0 also
    /// stalls every 0.25-second loop in this class.
    /// </summary>
    private void PauseGame()
    {
        pauseMenu.SetActive(true);
        resumeButton.Select();
        Time.timeScale = 0;
        isPaused = true;
    }

    /// <summary>
    /// Time is restored at once, but isPaused stays true until PauseFalse finishes 0.2 seconds
    /// later. Until then, Update's Escape check still sees the game as paused.
    /// </summary>
    public void unPauseGame()
    {
        pauseMenu.SetActive(false);
        Time.timeScale = 1;
        StartCoroutine(PauseFalse());
    }

    /// <summary>
    /// Restores time before the scene load, then loads build index 1. Unlike the Escape path, it
    /// doesn't add the score to the total or save a high score.
    /// </summary>
    public void ReturnToMenu()
    {
        unPauseGame();
        SceneManager.LoadScene(1);
    }

    /// <summary>
    /// Uses scaled time, so this wait only runs because unPauseGame has already set Time.timeScale
    /// back to 1.
    /// </summary>
    IEnumerator PauseFalse()
    {
        yield return new WaitForSeconds(0.2f);
        isPaused = false;
    }

    /// <summary>
    /// Stops the current music and shows the game-over background after 0.15 seconds. After another
    /// 1.6 seconds it shows the text, retry prompt and arrow, then starts the game-over song. All
    /// waits use scaled time.
    /// </summary>
    IEnumerator GameOver()
    {
        IntroloopPlayer.Instance.Stop();
        yield return new WaitForSeconds(.15f);
        goverBG.SetActive(true);
        yield return new WaitForSeconds(1.6f);
        goverText.SetActive(true);
        mmText.SetActive(true);
        // Shows the number of extra lives in the retry prompt, for example "TRY AGAIN? (2)" when
        // extraLife is 2.
        retryText.text = "TRY AGAIN? (" + mainMenu.GetComponent<MainMenuController>().extraLife + ")";
        retryText.gameObject.SetActive(true);
        goverArrow.SetActive(true);
        IntroloopPlayer.Instance.Play(goverSong);
    }
}
