/*
 * Runs one level's scripted flow from a camera object: an opening story crawl, then a
 * rightward-scrolling camera that stops for timed enemy waves, and finally a score tally and a
 * hand-off to the next scene. Start launches two coroutines. StartStory fades the story lines in
 * and out. StartLevel waits out the intro, unless a skip has already been handled by
 * StorySkipStart. FixedUpdate polls the sibling LevelController every physics step: its skip flag,
 * its end-scene flag and its enemiesDead count. Kill thresholds launch the camera-move and wave
 * coroutines in order. LateUpdate moves the camera while the direction flags are set, and
 * per-fight booleans keep each stage from starting twice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Lvl6Cam : MonoBehaviour
{
	
	/// <summary>
	/// Background-phase flags, set to true in order as the level advances: 2 at Start, 3 during the
	/// second camera move, 4 in the third fight, 5 in the fourth fight and 6 at the final score
	/// line.
	/// </summary>
	public bool nightBG2;
	public bool nightBG3;
	public bool nightBG4;
	public bool nightBG5;
	public bool nightBG6;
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
	/// Counter and flag for the typed chat line; EndChatText advances them 1.7 s after the last
	/// character appears.
	/// </summary>
	int chatTextNumber = 1;
	private bool chatTextDone;
	public GameObject archer1;
	public GameObject viking1;
	public GameObject lancer1;
	public GameObject warrior1;
	public GameObject warrior2;
	public GameObject bombGob1;
	public GameObject archer4;
	public GameObject devilMage3;
	public GameObject patDevil1;
	public GameObject patDevil2;
	public GameObject devilMage1;
	public GameObject viking2;
	public GameObject lancer2;
	public GameObject lancer3;
	public GameObject archer2;
	public GameObject bat1;
	public GameObject bat2;
	public GameObject viking3;
	public GameObject archer3;
	public GameObject bat3;
	public GameObject audioController;
	/// <summary>
	/// Introloop assets played through the shared IntroloopPlayer: the level track once play
	/// begins, and the victory track when EndLevel starts the tally.
	/// </summary>
	public E7.Introloop.IntroloopAudio lvl6Song;
	public E7.Introloop.IntroloopAudio victorySong;
	/// <summary>
	/// Direction flags read each frame by LateUpdate; while one is true the camera drifts that way
	/// at 1.2 units per second.
	/// </summary>
	public bool cameraPaused;
	public bool cameraRight;
	public bool cameraDown;
	public bool cameraUp;
	/// <summary>
	/// Stage guards. Each camera or wave coroutine sets its own guard at its start, so
	/// FixedUpdate's threshold checks launch it only once even though the kill count stays above
	/// the threshold.
	/// </summary>
	bool firstFightEnded;
	bool secondFightEnded;
	bool thirdFightEnded;
	bool fourthFightEnded;
	bool fifthFightEnded;
	bool secondWave1Ended;
	bool lastFightEnded;
	public bool moveScore;
	public GameObject storyTextBG;
	public Text storyText;
	public GameObject holdToSkip;
	/// <summary>
	/// Shared buffer for both typewriter coroutines; AnimateText and AnimateChatText each reset it,
	/// so running them at the same time would mix their characters.
	/// </summary>
	string str;
	private bool textDone;
	public GameObject goArrow;
	public GameObject pressToCont;
	int textNumber = 1;
	public GameObject scoreText1;
	public Text scoreText2;
	public Text healthScoreText;
	public Text timeScoreText;
	public Text stageTotalText;
	public Text totalScoreText;
	public Text stoneDestText;
	public GameObject scoreBG;
	public GameObject p1EndChar;
	public GameObject p2EndChar;
	/// <summary>
	/// Whole seconds of play, incremented by Timer; EndLevel maps it to a time bonus.
	/// </summary>
	int time;
	int healthScore;
	int timeScore;
	int stageScore;
	int totalScore;
	float speed = 1f;
	Vector3 velocity = Vector3.zero;
	bool stopMove;
	bool storySkipped;
	Vector3 targetPosition;
	bool endStarted;
	public GameObject player1;
	public GameObject player2;
    // Start is called before the first frame update
    void Start()
    {
		// Starts in the first background phase with the story text fully transparent, so
		// FadeStoryText's first step brings it in from invisible.
		nightBG2 = true;
		storyText.color = new Color(1, 1, 1, 0);
		// Players and camera stay frozen during the intro; StartLevel or StorySkipStart releases
		// them.
		gameObject.GetComponent<LevelController>().playersStop = true;
		cameraPaused = true;
		stopMove = true;
		// Both coroutines run side by side: StartStory shows the text, while StartLevel waits 27 s
		// and then starts play.
		StartCoroutine(StartLevel());
		StartCoroutine(StartStory());
		gameObject.GetComponent<LevelController>().storyActive = true;
    }

    void FixedUpdate()
    {
		// When the skip is requested, StorySkipStart runs once and performs the same start-of-play
		// setup that StartLevel would otherwise do after its 27 s wait.
		if (gameObject.GetComponent<LevelController>().skipStory == true && storySkipped == false)
		{
			storySkipped = true;
			StartCoroutine(StorySkipStart());
		}
		// End-of-level outro, guarded by endStarted so it runs once: it swaps live players for
		// their end-pose objects, hides the score UI, shows one typed chat line and schedules the
		// next scene.
		if (gameObject.GetComponent<LevelController>().startEndScene == true && endStarted == false)
		{
			endStarted = true;
			scoreText1.gameObject.SetActive(true);
			if (gameObject.GetComponent<LevelController>().player1Dead == false)
			{
				player1.SetActive(false);
				p1EndChar.SetActive(true);
			}
			if (gameObject.GetComponent<LevelController>().player2Dead == false)
			{
				player2.SetActive(false);
				p2EndChar.SetActive(true);
			}
			pressToCont.SetActive(false);
			scoreText2.gameObject.SetActive(false);
			stoneDestText.gameObject.SetActive(false);
			healthScoreText.gameObject.SetActive(false);
			timeScoreText.gameObject.SetActive(false);
			stageTotalText.gameObject.SetActive(false);
			totalScoreText.gameObject.SetActive(false);
			// The portrait follows player 1's character choice if player 1 survived, otherwise
			// player 2's; codes 1 to 6 map to knight, barbarian, sorcerer, tinker, ranger and
			// thief. Any other code leaves playerPort at its current value.
			if (gameObject.GetComponent<LevelController>().player1Dead == false)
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
			p1UI.SetActive(false);
			p2UI.SetActive(false);
			scoreBG.SetActive(false);
			scoreText1.SetActive(false);
			chatTextGO.SetActive(true);
			chatCanvas.SetActive(true);
			// The sprite is assigned after the portrait branch above, so it shows the portrait
			// chosen there.
			portrait.GetComponent<SpriteRenderer>().sprite = playerPort;
			StartCoroutine(AnimateChatText("Only a little farther now..."));
			storyTextBG.SetActive(false);
			// The chat line has 28 characters at 0.05 s each, so it finishes typing in about 1.4
			// s, well before the 6.5 s scene change.
			StartCoroutine(StartNextLevel());
		}
		// Both branches use the same kill thresholds: 3, 5, 10, 12, 16 and 18.
		if (gameObject.GetComponent<LevelController>().players == 1)
        {
			// Each step fires once enemiesDead reaches its count, even if two kills in one step
			// skip that value, and each coroutine sets its own flag before its first yield. So it
			// starts once.
			if (gameObject.GetComponent<LevelController>().enemiesDead >= 3 && firstFightEnded == false)
			{
				StartCoroutine(CameraControl2());
			}
			if(gameObject.GetComponent<LevelController>().enemiesDead >= 5 && secondFightEnded == false)
			{
				StartCoroutine(CameraControl3());
			}
			if(gameObject.GetComponent<LevelController>().enemiesDead >= 10 && thirdFightEnded == false)
			{
				StartCoroutine(SecondWave1());
			}
			if (gameObject.GetComponent<LevelController>().enemiesDead >= 12 && secondWave1Ended == false)
			{
				StartCoroutine(CameraControl4());
			}
			if (gameObject.GetComponent<LevelController>().enemiesDead >= 16 && fourthFightEnded == false)
			{
				StartCoroutine(CameraControl5());
			}
			if (gameObject.GetComponent<LevelController>().enemiesDead >= 18 && lastFightEnded == false)
			{
				StartCoroutine(EndLevel());
			}
		}
		else
		{
			if(gameObject.GetComponent<LevelController>().enemiesDead >= 3 && firstFightEnded == false)
			{
				StartCoroutine(CameraControl2());
			}
			if(gameObject.GetComponent<LevelController>().enemiesDead >= 5 && secondFightEnded == false)
			{
				StartCoroutine(CameraControl3());
			}
			if(gameObject.GetComponent<LevelController>().enemiesDead >= 10 && thirdFightEnded == false)
			{
				StartCoroutine(SecondWave1());
			}
			if (gameObject.GetComponent<LevelController>().enemiesDead >= 12 && secondWave1Ended == false)
			{
				StartCoroutine(CameraControl4());
			}
			if (gameObject.GetComponent<LevelController>().enemiesDead >= 16 && fourthFightEnded == false)
			{
				StartCoroutine(CameraControl5());
			}
			if (gameObject.GetComponent<LevelController>().enemiesDead >= 18 && lastFightEnded == false)
			{
				StartCoroutine(EndLevel());
			}
		}
    }
    void LateUpdate()
    {
		if(cameraRight == true)
		{
			// Movement is scaled by frame time, so speed does not depend on frame rate: for
			// example, CameraControl's 6 s of cameraRight moves the camera about 7.2 units.
			transform.Translate(Vector3.right * Time.deltaTime * 1.2f);
		}
		if(cameraDown == true)
		{
			transform.Translate(Vector3.down * Time.deltaTime * 1.2f);
		}
		if(cameraUp == true)
		{
			transform.Translate(Vector3.up * Time.deltaTime * 1.2f);
		}
    }
	void ChangeTextString2()
	{
		StartCoroutine(AnimateText("Normally filled with signs of life it now sits\r\n still and eerily quiet."));
	}
	void ChangeTextString3()
	{
		StartCoroutine(AnimateText("You must be getting close."));
	}
	/// <summary>
	/// Typewriter for the story text, one character every 0.125 s. When the story is skipped it
	/// does nothing at all, so EndText is not reached and textNumber is not advanced.
	/// </summary>
	IEnumerator AnimateText(string strComplete)
	{
		if (gameObject.GetComponent<LevelController>().skipStory == false)
		{
			int i = 0;
			str = "";
			while (i < strComplete.Length)
			{
				// EndText is scheduled as the final character is added, so textDone flips 1.7 s
				// after the full line is visible.
				if (i == strComplete.Length - 1)
				{
					StartCoroutine(EndText());
				}
				str += strComplete[i++];
				storyText.text = str;
				yield return new WaitForSeconds(.125f);
			}
		}
	}

	/// <summary>
	/// Marks the current story line finished and advances textNumber.
	/// </summary>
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
	/// Recursive one-second tick: each run adds 1 to time and starts the next run, so it keeps
	/// counting until this object's coroutines stop.
	/// </summary>
	IEnumerator Timer()
	{
		yield return new WaitForSeconds(1);
		time++;
		StartCoroutine(Timer());
	}
	/// <summary>
	/// The timeline starts the first line's fade at 0.25 s, the second at about 10.35 s and the
	/// third at about 19.95 s. StartLevel hides the text object at 27 s.
	/// </summary>
	IEnumerator StartStory()
	{
		storyText.text = "Now that the stones have been destroyed your\r\nfocus turns to the Revenant. ";
		yield return new WaitForSeconds(.25f);
		StartCoroutine(FadeStoryText());
		yield return new WaitForSeconds(10);
		storyText.text = "Without the stones he is just as much a mortal as you.";
		yield return new WaitForSeconds(.1f);
		StartCoroutine(FadeStoryText());
		yield return new WaitForSeconds(9.5f);
		storyText.text = "It's time to finish this for good!";
		yield return new WaitForSeconds(.1f);
		StartCoroutine(FadeStoryText());
	}
	// Make the text fade in and hold then fade out.
	IEnumerator FadeStoryText()
	{
		// At 0.22 s per step, the fade-in takes 1.32 s, the hold lasts 6 s and the fade-out takes
		// 0.88 s, about 8.2 s in all, which fits inside StartStory's gaps of roughly 10 s.
		yield return new WaitForSeconds(.22f);
		storyText.color = new Color(1, 1, 1, 0.1f);
		yield return new WaitForSeconds(.22f);
		storyText.color = new Color(1, 1, 1, 0.2f);
		yield return new WaitForSeconds(.22f);
		storyText.color = new Color(1, 1, 1, 0.4f);
		yield return new WaitForSeconds(.22f);
		storyText.color = new Color(1, 1, 1, 0.6f);
		yield return new WaitForSeconds(.22f);
		storyText.color = new Color(1, 1, 1, 0.8f);
		yield return new WaitForSeconds(.22f);
		storyText.color = new Color(1, 1, 1, 1);
		yield return new WaitForSeconds(6);
		storyText.color = new Color(1, 1, 1, 0.8f);
		yield return new WaitForSeconds(.22f);
		storyText.color = new Color(1, 1, 1, 0.6f);
		yield return new WaitForSeconds(.22f);
		storyText.color = new Color(1, 1, 1, 0.4f);
		yield return new WaitForSeconds(.22f);
		storyText.color = new Color(1, 1, 1, 0.2f);
		yield return new WaitForSeconds(.22f);
		storyText.color = new Color(1, 1, 1, 0);
	}

	/// <summary>
	/// Chat typewriter, faster than AnimateText at 0.05 s per character; unlike AnimateText it runs
	/// even when the story was skipped.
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
	/// A 0.25 s delay, then the same start-of-play setup as StartLevel: music, showing the living
	/// players, hiding the story, scrolling right, starting the timer and the first camera stage.
	/// </summary>
	IEnumerator StorySkipStart()
	{
		yield return new WaitForSeconds(.25f);
		holdToSkip.SetActive(false);
		E7.Introloop.IntroloopPlayer.Instance.Play(lvl6Song);
		if (gameObject.GetComponent<LevelController>().player1Dead == false)
		{
			player1.SetActive(true);
		}
		if (gameObject.GetComponent<LevelController>().player2Dead == false)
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
		// If the story was skipped before this point, the check below skips the setup, because
		// StorySkipStart has already done it.
		yield return new WaitForSeconds(27);
		if (gameObject.GetComponent<LevelController>().skipStory == false)
		{
			E7.Introloop.IntroloopPlayer.Instance.Play(lvl6Song);
			holdToSkip.SetActive(false);
			if (gameObject.GetComponent<LevelController>().player1Dead == false)
			{
				player1.SetActive(true);
			}
			if (gameObject.GetComponent<LevelController>().player2Dead == false)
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
	IEnumerator StartNextLevel()
	{
		yield return new WaitForSeconds(6.5f);
		// Loads the next scene in build order, so the build list must place the following level
		// directly after this one.
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
	}
	/// <summary>
	/// First scroll: 6 s of rightward movement, then the camera halts and the first fight spawns.
	/// </summary>
	IEnumerator CameraControl()
    {
		yield return new WaitForSeconds(6f);
		cameraRight = false;
		StartCoroutine(StartFirstFight());
    }
	IEnumerator StartFirstFight()
	{
		lancer1.SetActive(true);
		viking1.SetActive(true);
		yield return new WaitForSeconds(4);
		archer1.SetActive(true);
	}
	/// <summary>
	/// Reached at 3 kills. It shows the go arrow for 4.6 s and scrolls for 13.75 s in total, about
	/// 16.5 units, switching the background phase 6 s in.
	/// </summary>
	IEnumerator CameraControl2()
    {
		firstFightEnded = true;
		cameraRight = true;
		goArrow.SetActive(true);
		StartCoroutine(DisableGoArrow());
		yield return new WaitForSeconds(6f);
		nightBG3 = true;
		yield return new WaitForSeconds(2f);
		yield return new WaitForSeconds(5.75f);
		cameraRight = false;
		StartCoroutine(StartSecondFight());
    }
	IEnumerator StartSecondFight()
	{
		warrior1.SetActive(true);
		yield return new WaitForSeconds(2.5f);
		archer4.SetActive(true);
		yield return new WaitForSeconds(1.5f);
		bombGob1.SetActive(true);
	}
	/// <summary>
	/// Reached at 5 kills. It scrolls for 11.8 s, about 14.2 units, while SpawnDevils releases two
	/// enemies during the move.
	/// </summary>
	IEnumerator CameraControl3()
	{
		secondFightEnded = true;
		goArrow.SetActive(true);
		StartCoroutine(DisableGoArrow());
		cameraRight = true;
		StartCoroutine(SpawnDevils());
		yield return new WaitForSeconds(5.5f);
		yield return new WaitForSeconds(6.3f);
		cameraRight = false;
		StartCoroutine(StartThirdFight());
	}
	/// <summary>
	/// Activates the two devils 2.9 s and 4.6 s into the third scroll, so they appear while the
	/// camera is still moving.
	/// </summary>
	IEnumerator SpawnDevils()
	{
		yield return new WaitForSeconds(2.9f);
		patDevil1.SetActive(true);
		yield return new WaitForSeconds(1.7f);
		patDevil2.SetActive(true);
	}
	/// <summary>
	/// Switches the background phase 0.5 s after the camera stops, then spawns the mage at 1.25 s
	/// and two more enemies at 2.25 s.
	/// </summary>
	IEnumerator StartThirdFight()
	{
		yield return new WaitForSeconds(.5f);
		nightBG4 = true;
		yield return new WaitForSeconds(.75f);
		devilMage1.SetActive(true);
		yield return new WaitForSeconds(1f);
		lancer2.SetActive(true);
		viking2.SetActive(true);
	}

	/// <summary>
	/// Reached at 10 kills, this extra wave spawns without moving the camera; the camera only moves
	/// again at 12 kills.
	/// </summary>
	IEnumerator SecondWave1()
	{
		thirdFightEnded = true;
		yield return new WaitForSeconds(.25f);
		warrior2.SetActive(true);
		yield return new WaitForSeconds(1f);
		devilMage3.SetActive(true);
	}
	/// <summary>
	/// Reached at 12 kills. It scrolls for 12.75 s, about 15.3 units, before the fourth fight.
	/// </summary>
	IEnumerator CameraControl4()
	{
		secondWave1Ended = true;
		cameraRight = true;
		goArrow.SetActive(true);
		StartCoroutine(DisableGoArrow());
		yield return new WaitForSeconds(12.75f);
		cameraRight = false;
		StartCoroutine(StartFourthFight());
	}
	IEnumerator StartFourthFight()
	{
		archer2.SetActive(true);
		lancer3.SetActive(true);
		yield return new WaitForSeconds(1f);
		nightBG5 = true;
		yield return new WaitForSeconds(1f);
		bat1.SetActive(true);
		yield return new WaitForSeconds(1f);
		bat2.SetActive(true);
	}
	/// <summary>
	/// Reached at 16 kills. It makes the longest scroll, 19 s or about 22.8 units, before the fifth
	/// fight.
	/// </summary>
	IEnumerator CameraControl5()
	{
		fourthFightEnded = true;
		cameraRight = true;
		goArrow.SetActive(true);
		StartCoroutine(DisableGoArrow());
		yield return new WaitForSeconds(19f);
		cameraRight = false;
		StartCoroutine(StartFifthFight());
	}
	IEnumerator StartFifthFight()
	{
		viking3.SetActive(true);
		yield return new WaitForSeconds(.75f);
		archer3.SetActive(true);
		yield return new WaitForSeconds(1.25f);
		bat3.SetActive(true);
	}
	IEnumerator EndLevel()
	{
		lastFightEnded = true;
		// Each hit point is worth 10: for example, 30 HP and 20 HP give (30 + 20) × 10 = 500.
		healthScore = (gameObject.GetComponent<LevelController>().player1HP + gameObject.GetComponent<LevelController>().player2HP) * 10;
		// Time bonus tiers use inclusive upper bounds: 144 s or less gives 900, 150 s gives 750,
		// 200 s gives 250, and anything over 225 s gives 0.
		if (time <= 144)
		{
			timeScore = 900;
		}
		else if (time <= 155)
		{
			timeScore = 750;
		}
		else if (time <= 175)
		{
			timeScore = 500;
		}
		else if (time <= 200)
		{
			timeScore = 250;
		}
		else if (time <= 225)
		{
			timeScore = 100;
		}
		else
		{
			timeScore = 0;
		}
		// The stage total adds the level's running score to both bonuses: for example, 1200 + 500
		// + 750 = 2450.
		stageScore = gameObject.GetComponent<LevelController>().currentScore + healthScore + timeScore;
		// The grand total is calculated now but written back to MainMenuController only later,
		// just before the score lines appear, so the displayed total and the stored total match.
		totalScore = GameObject.Find("MainMenuController").GetComponent<MainMenuController>().totalScore + stageScore;
		yield return new WaitForSeconds(0.75f);
		E7.Introloop.IntroloopPlayer.Instance.Stop();
		E7.Introloop.IntroloopPlayer.Instance.Play(victorySong);

		// Fades the backdrop in from 20 % to full opacity in 0.15 s steps before any score line is
		// shown.
		storyTextBG.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0.2f);
		storyTextBG.SetActive(true);
		yield return new WaitForSeconds(0.15f);
		storyTextBG.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0.4f);
		yield return new WaitForSeconds(0.15f);
		storyTextBG.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0.6f);
		yield return new WaitForSeconds(0.15f);
		storyTextBG.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0.8f);
		yield return new WaitForSeconds(0.15f);
		storyTextBG.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 1f);
		yield return new WaitForSeconds(0.15f);
		scoreText1.SetActive(false);
		stoneDestText.gameObject.SetActive(true);
		yield return new WaitForSeconds(.5f);
		// The stage score is added to the persistent total exactly once, guarded by
		// lastFightEnded, so it carries into the next level's tally.
		GameObject.Find("MainMenuController").GetComponent<MainMenuController>().totalScore = GameObject.Find("MainMenuController").GetComponent<MainMenuController>().totalScore + stageScore;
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
		nightBG6 = true;
		audioController.GetComponent<AudioController>().UIScore1();
		totalScoreText.text = "TOTAL SCORE: " + totalScore;
		totalScoreText.gameObject.SetActive(true);
		pressToCont.SetActive(true);
		// Set only after every score line is visible; it marks the level finished for
		// LevelController.
		gameObject.GetComponent<LevelController>().levelEnded = true;
	}
}
