/*
 * Plays the end-of-game sequence as one timed chain of coroutines. Story lines fade in and out on
 * storyText, surviving player objects appear as the music starts and a dark overlay lifts, then
 * achievements are reported to Steam. After that, two logo objects, the credits text and the
 * allalor sprite with its caption take turns, the overlay darkens again and the end caption fades
 * in. BeginTheEnd owns the timeline and starts the fade coroutines, and its waits are sized around
 * their fixed lengths. Run state is read from the MainMenuController object found by name; the
 * sequence ends by saving a high score, destroying that object and loading build index 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using Rewired;
using E7.Introloop;
using Steamworks;


public class CreditsController : MonoBehaviour
{
    /// <summary>
    /// Counter that EndText increments after a typed line finishes; it starts at 1.
    /// </summary>
    int textNumber = 1;

    public Text storyText;
    public Text creditsText;
    public Text allalorText;
    public Text theEndText;
    /// <summary>
    /// Text built up one character at a time by AnimateText and copied into storyText after each
    /// character.
    /// </summary>
    string str;
    /// <summary>
    /// Set to true by EndText 1.7 seconds after AnimateText begins its last character; nothing in
    /// this class sets it back to false.
    /// </summary>
    bool textDone;

    /// <summary>
    /// Overlay sprite whose material alpha BeginTheEnd steps down to reveal the scene and later
    /// steps back up to cover it.
    /// </summary>
    public GameObject blackBG;
    public GameObject allalor;
    public GameObject player1;
    public GameObject player2;
    /// <summary>
    /// Replaced in Start by a lookup by name, so any value assigned in the Inspector does not
    /// survive; it supplies the dead flags, mode, character choice and scores.
    /// </summary>
    public GameObject mainMenu;
    public IntroloopAudio song;
    public GameObject zennotiaLogo;
    public GameObject welrirenLogo;

    /// <summary>
    /// Public flag that BeginTheEnd sets to true after the allalor fade has had time to finish; no
    /// code in this class reads it.
    /// </summary>
    public bool playerTurn;

    // Start is called before the first frame update
    void Start()
    {
        // Every later step of BeginTheEnd calls GetComponent on this object, so the lookup must
        // find it.
        mainMenu = GameObject.Find("MainMenuController");
        // The coroutine runs synchronously only up to its first 1.5 second wait, so the alpha
        // resets below still happen before any story text is assigned.
        StartCoroutine(BeginTheEnd());

        // Story text starts fully transparent so that each line appears through FadeText instead
        // of popping in.
        storyText.color = new Color(1, 1, 1, 0);

        // Hidden until FadeAllalor raises its alpha. Going through the renderer's material changes
        // this renderer's own material instance.
        allalor.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0);
       
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Master timeline. Each FadeText run lasts 0.22*6 + 6 + 0.22*4 = 8.2 seconds, so the 10 second
    /// waits leave 1.8 seconds of blank screen between story lines. The 8.5 second wait after the
    /// third line clears the text 0.3 seconds after it has reached zero alpha.
    /// </summary>
    IEnumerator BeginTheEnd()
    {
        yield return new WaitForSeconds(1.5f);

        storyText.text = "Now that the stones have been destroyed\r\nand the Revenant defeated the\r\nkingdom will again know peace.";
        // The text is assigned while alpha is still 0, so it stays invisible until FadeText's
        // first step 0.22 seconds later.
        StartCoroutine(FadeText());

        yield return new WaitForSeconds(10f);

        storyText.text = "With no hope of the Revenant's\r\nresurrection the undead climb back\r\ninto their graves for their final rest.";
        StartCoroutine(FadeText());

        yield return new WaitForSeconds(10f);

        // The plural wording is used only when neither dead flag is set; if either flag is true,
        // the singular line is shown.
        if(mainMenu.GetComponent<MainMenuController>().p1Dead == false && mainMenu.GetComponent<MainMenuController>().p2Dead == false)
        {
            storyText.text = "The living have won.\r\nThank you heroes!";
        }
        else
        {
            storyText.text = "The living have won.\r\nThank you hero!";
        }
        StartCoroutine(FadeText());

        yield return new WaitForSeconds(8.5f);

        // Cleared so that storyText stays empty while the players, logos and credits take the
        // screen.
        storyText.text = "";

        // Only players whose dead flag is false are activated; a dead player's object keeps
        // whatever active state the scene gave it.
        if(mainMenu.GetComponent<MainMenuController>().p1Dead == false)
        {
            player1.SetActive(true);
        }

        if (mainMenu.GetComponent<MainMenuController>().p2Dead == false)
        {
            player2.SetActive(true);
        }

        // The music starts at the same moment the overlay begins to lift.
        IntroloopPlayer.Instance.Play(song);

        // Overlay alpha steps through 0.8, 0.6, 0.4, 0.2 and 0 at 0.22 second intervals, so the
        // scene is fully revealed 0.88 seconds after the music starts.
        blackBG.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0.8f);

        yield return new WaitForSeconds(0.22f);

        blackBG.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0.6f);

        yield return new WaitForSeconds(0.22f);

        blackBG.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0.4f);

        yield return new WaitForSeconds(0.22f);

        blackBG.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0.2f);

        yield return new WaitForSeconds(0.22f);

        blackBG.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0f);

        // Achievements are reported once, right after the reveal finishes.
        CheckAchs();

        yield return new WaitForSeconds(5f);

        

        // The two logo objects are each shown for 5 seconds, one after the other, with no overlap.
        zennotiaLogo.SetActive(true);

        yield return new WaitForSeconds(5f);

        zennotiaLogo.SetActive(false);

        welrirenLogo.SetActive(true);

        yield return new WaitForSeconds(5f);

        welrirenLogo.SetActive(false);

        yield return new WaitForSeconds(0.25f);

        // The credits fade and the allalor fade each take 8.2 seconds, and the 9 second waits keep
        // them from overlapping.
        StartCoroutine(FadeCreditsText());

        yield return new WaitForSeconds(9f);

        StartCoroutine(FadeAllalor());

        yield return new WaitForSeconds(9f);

        // Set 9 seconds after FadeAllalor starts, which is 0.8 seconds after that fade has ended.
        playerTurn = true;

        yield return new WaitForSeconds(5.5f);

        // The overlay climbs back through 0.2 to 1 in 0.22 second steps and is fully opaque 0.88
        // seconds later.
        blackBG.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0.2f);

        yield return new WaitForSeconds(0.22f);

        blackBG.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0.4f);

        yield return new WaitForSeconds(0.22f);

        blackBG.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0.6f);

        yield return new WaitForSeconds(0.22f);

        blackBG.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0.8f);

        yield return new WaitForSeconds(0.22f);

        blackBG.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 1f);

        // The end caption fades in once the overlay is opaque, and nothing in this class fades it
        // back out.
        StartCoroutine(TheEnd());

        yield return new WaitForSeconds(5f);

        // The music fades over 1 second, and the following 1 second wait lets that fade finish
        // before the scene changes.
        IntroloopPlayer.Instance.StopFade(1f);

        yield return new WaitForSeconds(1f);

        // The high score slot is chosen by mode, not by player: multiplayer runs compare with
        // p2HighScore and write p2Score, while single-player runs use p1HighScore and p1Score. The
        // comparison is strict. For example, in a single-player run with a totalScore of 1200, a
        // p1HighScore of 900 is replaced, but a p1HighScore of 1200 is not rewritten.
        if (mainMenu.GetComponent<MainMenuController>().multiplayer == true)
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

        // Writes the pending PlayerPrefs change to disk before the state object is destroyed and
        // the scene changes.
        PlayerPrefs.Save();

        // Destroyed only after every read of its values, because the next scene is loaded without
        // it.
        Destroy(GameObject.Find("MainMenuController"));

        // Loads build index 1, the same scene that DemoScreen and the game-over main menu option
        // load.
        SceneManager.LoadScene(1);
    }

    /// <summary>
    /// In a single-player run, player1Char values 1 through 6 each unlock one achievement, and any
    /// other value unlocks nothing. In a multiplayer run, ACH_COOP is unlocked whatever characters
    /// were chosen. Every unlock is skipped when SteamManager is not initialized, and StoreStats
    /// follows each SetAchievement so the change is sent to Steam right away.
    /// </summary>
    void CheckAchs()
    {
        if (mainMenu.GetComponent<MainMenuController>().multiplayer == false)
        {
            if (mainMenu.GetComponent<MainMenuController>().player1Char == 1)
            {
                if (SteamManager.Initialized)
                {
                    SteamUserStats.SetAchievement("ACH_KNIGHT");
                    SteamUserStats.StoreStats();
                }
            }

            if (mainMenu.GetComponent<MainMenuController>().player1Char == 2)
            {
                if (SteamManager.Initialized)
                {
                    SteamUserStats.SetAchievement("ACH_BARB");
                    SteamUserStats.StoreStats();
                }
            }

            if (mainMenu.GetComponent<MainMenuController>().player1Char == 3)
            {
                if (SteamManager.Initialized)
                {
                    SteamUserStats.SetAchievement("ACH_SORC");
                    SteamUserStats.StoreStats();
                }
            }

            if (mainMenu.GetComponent<MainMenuController>().player1Char == 4)
            {
                if (SteamManager.Initialized)
                {
                    SteamUserStats.SetAchievement("ACH_TINK");
                    SteamUserStats.StoreStats();
                }
            }

            if (mainMenu.GetComponent<MainMenuController>().player1Char == 5)
            {
                if (SteamManager.Initialized)
                {
                    SteamUserStats.SetAchievement("ACH_RANGER");
                    SteamUserStats.StoreStats();
                }
            }

            if (mainMenu.GetComponent<MainMenuController>().player1Char == 6)
            {
                if (SteamManager.Initialized)
                {
                    SteamUserStats.SetAchievement("ACH_THIEF");
                    SteamUserStats.StoreStats();
                }
            }
        }
        else
        {
            if (SteamManager.Initialized)
            {
                SteamUserStats.SetAchievement("ACH_COOP");
                SteamUserStats.StoreStats();
            }
        }

        
    }

    /// <summary>
    /// Types strComplete into storyText one character every 0.08 seconds, rebuilding str from
    /// empty. EndText is started just before the last character is added, so its 1.7 second wait
    /// counts from the final character. For "Hi", 'H' is shown first; then at i = 1 EndText starts
    /// and 'i' is added. An empty string runs no iterations, so EndText never starts.
    /// </summary>
    IEnumerator AnimateText(string strComplete)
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

            yield return new WaitForSeconds(.08f);


        }
    }

    /// <summary>
    /// Marks the typed line as done and advances textNumber after a 1.7 second pause.
    /// </summary>
    IEnumerator EndText()
    {
        yield return new WaitForSeconds(1.7f);

        textDone = true;
        textNumber++;

    }

    /// <summary>
    /// Fades storyText in through alpha 0.1 to 1 in six 0.22 second steps, holds it for 6 seconds,
    /// then fades it to 0 in four more steps, 8.2 seconds in all. The colour is forced to white at
    /// each step, and BeginTheEnd's waits are sized so that runs never overlap.
    /// </summary>
    IEnumerator FadeText()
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

        storyText.color = new Color(1, 1, 1, 1f);

      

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
    /// Uses the same 8.2 second fade-in, hold and fade-out as FadeText, applied to creditsText.
    /// </summary>
    IEnumerator FadeCreditsText()
    {
        yield return new WaitForSeconds(0.22f);

        creditsText.color = new Color(1, 1, 1, 0.1f);

        yield return new WaitForSeconds(0.22f);

        creditsText.color = new Color(1, 1, 1, 0.2f);

        yield return new WaitForSeconds(0.22f);

        creditsText.color = new Color(1, 1, 1, 0.4f);

        yield return new WaitForSeconds(0.22f);

        creditsText.color = new Color(1, 1, 1, 0.6f);

        yield return new WaitForSeconds(0.22f);

        creditsText.color = new Color(1, 1, 1, 0.8f);

        yield return new WaitForSeconds(0.22f);

        creditsText.color = new Color(1, 1, 1, 1f);



        yield return new WaitForSeconds(6f);

        creditsText.color = new Color(1, 1, 1, 0.8f);

        yield return new WaitForSeconds(0.22f);

        creditsText.color = new Color(1, 1, 1, 0.6f);

        yield return new WaitForSeconds(0.22f);

        creditsText.color = new Color(1, 1, 1, 0.4f);

        yield return new WaitForSeconds(0.22f);

        creditsText.color = new Color(1, 1, 1, 0.2f);

        yield return new WaitForSeconds(0.22f);

        creditsText.color = new Color(1, 1, 1, 0f);
    }

    /// <summary>
    /// Fades the allalor sprite and allalorText together with FadeText's alpha steps and 8.2 second
    /// timing, so the picture and its caption always share one alpha.
    /// </summary>
    IEnumerator FadeAllalor()
    {
        yield return new WaitForSeconds(0.22f);

        allalor.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0.1f);

        allalorText.color = new Color(1, 1, 1, 0.1f);

        yield return new WaitForSeconds(0.22f);

        allalor.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0.2f);

        allalorText.color = new Color(1, 1, 1, 0.2f);

        yield return new WaitForSeconds(0.22f);

        allalor.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0.4f);

        allalorText.color = new Color(1, 1, 1, 0.4f);

        yield return new WaitForSeconds(0.22f);

        allalor.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0.6f);

        allalorText.color = new Color(1, 1, 1, 0.6f);

        yield return new WaitForSeconds(0.22f);

        allalor.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0.8f);

        allalorText.color = new Color(1, 1, 1, 0.8f);

        yield return new WaitForSeconds(0.22f);

        allalor.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 1f);

        allalorText.color = new Color(1, 1, 1, 1f);

        yield return new WaitForSeconds(6f);

        allalor.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0.8f);

        allalorText.color = new Color(1, 1, 1, 0.8f);

        yield return new WaitForSeconds(0.22f);

        allalor.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0.6f);

        allalorText.color = new Color(1, 1, 1, 0.6f);

        yield return new WaitForSeconds(0.22f);

        allalor.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0.4f);

        allalorText.color = new Color(1, 1, 1, 0.4f);

        yield return new WaitForSeconds(0.22f);

        allalor.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0.2f);

        allalorText.color = new Color(1, 1, 1, 0.2f);

        yield return new WaitForSeconds(0.22f);

        allalor.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0f);

        allalorText.color = new Color(1, 1, 1, 0f);
    }

    /// <summary>
    /// Fades theEndText in only: alpha is 0.1 at once, then 0.2 up to 1 in 0.22 second steps, so it
    /// is opaque after 1.1 seconds.
    /// </summary>
    IEnumerator TheEnd()
    {
        theEndText.color = new Color(1, 1, 1, 0.1f);

        yield return new WaitForSeconds(0.22f);

        theEndText.color = new Color(1, 1, 1, 0.2f);

        yield return new WaitForSeconds(0.22f);

        theEndText.color = new Color(1, 1, 1, 0.4f);

        yield return new WaitForSeconds(0.22f);

        theEndText.color = new Color(1, 1, 1, 0.6f);

        yield return new WaitForSeconds(0.22f);

        theEndText.color = new Color(1, 1, 1, 0.8f);

        yield return new WaitForSeconds(0.22f);

        theEndText.color = new Color(1, 1, 1, 1f);

        
    }
}
