/*
 * Sets up the main-menu background. Start writes the two high-score labels from MainMenuController
 * and fades a black overlay out over about 0.7 s. After timeDelay it cycles six public nightBG
 * flags so that one at a time is true, going 2 to 6 and back down to 1, then repeating.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MMBG : MonoBehaviour {

	public bool nightBG1;
	public bool nightBG2;
	public bool nightBG3;
	public bool nightBG4;
	public bool nightBG5;
	public bool nightBG6;
	/// <summary>
	/// Offset added once before the first ChangeBG cycle.
	/// </summary>
	public float timeDelay = .1f;

	public Text p1HighScore;
	public Text p2HighScore;

	public GameObject mmController;

	public GameObject blackBG;

	void Awake () {
	}

	void Start () {
		StartCoroutine(Delay());
		StartCoroutine(FadeIn());

			// "\r\n" places the score value on the line under its heading.
			p1HighScore.text = "1P HIGH SCORE\r\n" + mmController.GetComponent<MainMenuController> ().p1HighScore;
			p2HighScore.text = "2P HIGH SCORE\r\n" + mmController.GetComponent<MainMenuController> ().p2HighScore;

	}

	void Update () {

	}

	/// <summary>
	/// After 0.2 s, alpha drops 0.8, 0.6, 0.4, 0.2, 0 every 0.12 s, finishing at 0.68 s. Using
	/// .material gives this renderer its own material instance, so the change stays on this
	/// renderer only.
	/// </summary>
	IEnumerator FadeIn () {
		yield return new WaitForSeconds(0.2f);
		blackBG.GetComponent<SpriteRenderer> ().material.color = new Color (1f, 1f, 1f, .8f);
		yield return new WaitForSeconds(0.12f);
		blackBG.GetComponent<SpriteRenderer> ().material.color = new Color (1f, 1f, 1f, .6f);
		yield return new WaitForSeconds(0.12f);
		blackBG.GetComponent<SpriteRenderer> ().material.color = new Color (1f, 1f, 1f, .4f);
		yield return new WaitForSeconds(0.12f);
		blackBG.GetComponent<SpriteRenderer> ().material.color = new Color (1f, 1f, 1f, .2f);
		yield return new WaitForSeconds(0.12f);
		blackBG.GetComponent<SpriteRenderer> ().material.color = new Color (1f, 1f, 1f, 0f);
	}

	IEnumerator Delay () {
		yield return new WaitForSeconds(timeDelay);
		StartCoroutine (ChangeBG());
	}

	/// <summary>
	/// One pass waits 6 s before each of flags 2 to 6 (30 s), holds flag 6 for 12 s, steps 5, 4, 3,
	/// 2, 1 at 6 s each (24 s), then waits 4 s. That is 70 s before the next pass starts.
	/// </summary>
	IEnumerator ChangeBG() {
		yield return new WaitForSeconds(6f);
		nightBG1 = false;
		nightBG2 = true;
		nightBG3 = false;
		nightBG4 = false;
		nightBG5 = false;
		nightBG6 = false;

		yield return new WaitForSeconds(6f);
		nightBG1 = false;
		nightBG2 = false;
		nightBG3 = true;
		nightBG4 = false;
		nightBG5 = false;
		nightBG6 = false;

		yield return new WaitForSeconds(6f);
		nightBG1 = false;
		nightBG2 = false;
		nightBG3 = false;
		nightBG4 = true;
		nightBG5 = false;
		nightBG6 = false;

		yield return new WaitForSeconds(6f);
		nightBG1 = false;
		nightBG2 = false;
		nightBG3 = false;
		nightBG4 = false;
		nightBG5 = true;
		nightBG6 = false;

		yield return new WaitForSeconds(6f);
		nightBG1 = false;
		nightBG2 = false;
		nightBG3 = false;
		nightBG4 = false;
		nightBG5 = false;
		nightBG6 = true;

		yield return new WaitForSeconds(12f);
		nightBG1 = false;
		nightBG2 = false;
		nightBG3 = false;
		nightBG4 = false;
		nightBG5 = true;
		nightBG6 = false;

		yield return new WaitForSeconds(6f);
		nightBG1 = false;
		nightBG2 = false;
		nightBG3 = false;
		nightBG4 = true;
		nightBG5 = false;
		nightBG6 = false;

		yield return new WaitForSeconds(6f);
		nightBG1 = false;
		nightBG2 = false;
		nightBG3 = true;
		nightBG4 = false;
		nightBG5 = false;
		nightBG6 = false;

		yield return new WaitForSeconds(6f);
		nightBG1 = false;
		nightBG2 = true;
		nightBG3 = false;
		nightBG4 = false;
		nightBG5 = false;
		nightBG6 = false;

		yield return new WaitForSeconds(6f);
		nightBG1 = true;
		nightBG2 = false;
		nightBG3 = false;
		nightBG4 = false;
		nightBG5 = false;
		nightBG6 = false;

		yield return new WaitForSeconds(4f);
		// The pass restarts as a new coroutine, which waits 6 s before switching to flag 2 again.
		StartCoroutine (ChangeBG());
	}
}
