/*
 * Waits until the player or players on the character-select screen have confirmed, then plays an
 * intro sequence and loads the next scene. Start reads the multiplayer flag from the object named
 * "MainMenuController" and launches one of two polling loops. CSP1 and CSP2 set P1Selected and
 * P2Selected when their player confirms. Once the required flags are true, the started latch lets
 * the matching intro coroutine run once: it stops the Introloop music, shows a black background
 * and an intro panel, turns on the portrait and text for each player's selection number, waits,
 * then loads build index 4.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using E7.Introloop;

public class CSMenu : MonoBehaviour {

	public GameObject audioController;
	public IntroloopAudio CSSong;

	public bool P1Selected;
	public bool P2Selected;
	public GameObject p2Arrow;
	/// <summary>
	/// Latch set when the intro starts. The polling loop keeps running afterwards, and this flag
	/// stops it from launching a second intro.
	/// </summary>
	bool started;

	public GameObject player1;
	public GameObject player2;

	public GameObject blackBG;
	public GameObject p1IntroBG;
	public GameObject p2IntroBG;
	public GameObject barbPortrait;
	public GameObject sorcPortrait;
	public GameObject knightPortrait;
	public GameObject tinkPortrait;
	public GameObject rangerPortrait;
	public GameObject thiefPortrait;
	public GameObject barbText;
	public GameObject sorcText;
	public GameObject knightText;
	public GameObject tinkText;
	public GameObject rangerText;
	public GameObject thiefText;

	public GameObject barbPortrait2;
	public GameObject sorcPortrait2;
	public GameObject knightPortrait2;
	public GameObject tinkPortrait2;
	public GameObject rangerPortrait2;
	public GameObject thiefPortrait2;
	public GameObject barbText2;
	public GameObject sorcText2;
	public GameObject knightText2;
	public GameObject tinkText2;
	public GameObject rangerText2;
	public GameObject thiefText2;


	void Start () {
		
		// GameObject.Find returns null if no object has this name, and the GetComponent call would
		// then throw, so the menu scene must contain that object.
		if (GameObject.Find ("MainMenuController").GetComponent<MainMenuController> ().multiplayer == false) {
			// In single-player the second player's arrow is hidden and only player 1's
			// confirmation is awaited.
			p2Arrow.SetActive (false);
			StartCoroutine (P1ReadyCheck ());
		}else{
			p2Arrow.SetActive (true);
			StartCoroutine (P2ReadyCheck ());
		}


		Cursor.visible = false;
	
	}
	

	void Update () {

	
	}

	/// <summary>
	/// Checks every 0.1 s. After each check it starts a fresh copy of itself instead of looping,
	/// and only P1Selected is required.
	/// </summary>
	IEnumerator P1ReadyCheck () {

		yield return new WaitForSeconds (0.1f);

		if (P1Selected == true && started == false) {
			started = true;
			StartCoroutine (StartGameP1());
		}

		StartCoroutine (P1ReadyCheck ());
		
	}

	IEnumerator P2ReadyCheck () {

		yield return new WaitForSeconds (0.1f);

		// Both players must have confirmed before the two-player intro starts.
		if (P1Selected == true && P2Selected == true && started == false) {
			started = true;
			StartCoroutine (StartGameP2());
		}

		StartCoroutine (P2ReadyCheck ());
		
	}

	IEnumerator StartGameP1 () {

		yield return new WaitForSeconds (0.5f);

		// The character-select music is stopped half a second after confirmation, before the black
		// background appears.
		IntroloopPlayer.Instance.Stop();

		blackBG.SetActive (true);
		yield return new WaitForSeconds (0.15f);
		p1IntroBG.SetActive (true);

		// CSP1.selection is the slot number 1 to 6, which maps to barb, ranger, thief, sorc, tink
		// and knight in that order. Any other value shows no portrait.
		if (player1.GetComponent<CSP1>().selection == 1) {
			barbPortrait.SetActive (true);
			barbText.SetActive (true);
		}
		if (player1.GetComponent<CSP1>().selection == 2) {
			rangerPortrait.SetActive (true);
			rangerText.SetActive (true);
		}
		if (player1.GetComponent<CSP1>().selection == 3) {
			thiefPortrait.SetActive (true);
			thiefText.SetActive (true);
		}
		if (player1.GetComponent<CSP1>().selection == 4) {
			sorcPortrait.SetActive (true);
			sorcText.SetActive (true);
		}
		if (player1.GetComponent<CSP1>().selection == 5) {
			tinkPortrait.SetActive (true);
			tinkText.SetActive (true);
		}
		if (player1.GetComponent<CSP1>().selection == 6) {
			knightPortrait.SetActive (true);
			knightText.SetActive (true);
		}

		yield return new WaitForSeconds (4f);
		
			// The scene is loaded by build index, so reordering scenes in the build settings
			// changes which one follows.
			SceneManager.LoadScene (4);
	}

	/// <summary>
	/// The two-player intro shows player 1's panel for 4 s, hides it, pauses 0.25 s, then shows
	/// player 2's panel using the second set of portrait and text objects.
	/// </summary>
	IEnumerator StartGameP2 () {

		yield return new WaitForSeconds (0.5f);

		IntroloopPlayer.Instance.Stop();

		blackBG.SetActive (true);
		yield return new WaitForSeconds (0.15f);
		p1IntroBG.SetActive (true);

			if (player1.GetComponent<CSP1>().selection == 1) {
				barbPortrait.SetActive (true);
				barbText.SetActive (true);
			}
			if (player1.GetComponent<CSP1>().selection == 2) {
				rangerPortrait.SetActive (true);
				rangerText.SetActive (true);
			}
			if (player1.GetComponent<CSP1>().selection == 3) {
				thiefPortrait.SetActive (true);
				thiefText.SetActive (true);
			}
			if (player1.GetComponent<CSP1>().selection == 4) {
				sorcPortrait.SetActive (true);
				sorcText.SetActive (true);
			}
			if (player1.GetComponent<CSP1>().selection == 5) {
				tinkPortrait.SetActive (true);
				tinkText.SetActive (true);
			}
			if (player1.GetComponent<CSP1>().selection == 6) {
				knightPortrait.SetActive (true);
				knightText.SetActive (true);
			}

		yield return new WaitForSeconds (4f);

		// selection is read again to hide exactly what was shown. This works because CSP1 ignores
		// movement once confirmed, so its value cannot change in between.
		p1IntroBG.SetActive (false);

			if (player1.GetComponent<CSP1>().selection == 1) {
				barbPortrait.SetActive (false);
				barbText.SetActive (false);
			}
			if (player1.GetComponent<CSP1>().selection == 2) {
				rangerPortrait.SetActive (false);
				rangerText.SetActive (false);
			}
			if (player1.GetComponent<CSP1>().selection == 3) {
				thiefPortrait.SetActive (false);
				thiefText.SetActive (false);
			}
			if (player1.GetComponent<CSP1>().selection == 4) {
				sorcPortrait.SetActive (false);
				sorcText.SetActive (false);
			}
			if (player1.GetComponent<CSP1>().selection == 5) {
				tinkPortrait.SetActive (false);
				tinkText.SetActive (false);
			}
			if (player1.GetComponent<CSP1>().selection == 6) {
				knightPortrait.SetActive (false);
				knightText.SetActive (false);
			}

		yield return new WaitForSeconds (0.25f);

		p2IntroBG.SetActive (true);

		// CSP2.selection uses the same 1 to 6 slot order as player 1.
		if (player2.GetComponent<CSP2>().selection == 1) {
			barbPortrait2.SetActive (true);
			barbText2.SetActive (true);
		}
		if (player2.GetComponent<CSP2>().selection == 2) {
			rangerPortrait2.SetActive (true);
			rangerText2.SetActive (true);
		}
		if (player2.GetComponent<CSP2>().selection == 3) {
			thiefPortrait2.SetActive (true);
			thiefText2.SetActive (true);
		}
		if (player2.GetComponent<CSP2>().selection == 4) {
			sorcPortrait2.SetActive (true);
			sorcText2.SetActive (true);
		}
		if (player2.GetComponent<CSP2>().selection == 5) {
			tinkPortrait2.SetActive (true);
			tinkText2.SetActive (true);
		}
		if (player2.GetComponent<CSP2>().selection == 6) {
			knightPortrait2.SetActive (true);
			knightText2.SetActive (true);
		}

		yield return new WaitForSeconds (4f);

		SceneManager.LoadScene (4);
	}
}
