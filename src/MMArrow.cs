/*
 * Runs the three-entry main-menu arrow, keeping the current entry in
 * MainMenuController.arrowSelection rather than locally. FixedUpdate steps the entry from the
 * vertical axis, wrapping around, with a 0.25 s cooldown. Update places the arrow at the entry's
 * height and, when Jump is released, starts single-player, starts multiplayer or quits. Holding
 * Action3 for 4 s loads the next build index.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Rewired;

public class MMArrow : MonoBehaviour {

	public GameObject mmController;
	public GameObject audioController;

	public int playerId = 0;
	Player player;
	float h;
	bool moving;
	/// <summary>
	/// Set on the first Jump release, so later releases and the Action3 timer are ignored.
	/// </summary>
	bool selectionMade;
	float buttonTimer;
	float startTime;

	// Use this for initialization
	void Start () {
		// Resets the shared entry to the first item each time the menu loads.
		mmController.GetComponent<MainMenuController> ().arrowSelection = 1;
		player = ReInput.players.GetPlayer(playerId);
	}
	

	void Update () {

		h = player.GetAxisRaw("Move Vertical");

		// Acts on release. selectionMade is set before the checks so only one entry fires.
		if (player.GetButtonUp ("Jump") && selectionMade == false) {
			selectionMade = true;
			if (mmController.GetComponent<MainMenuController>().arrowSelection == 1) {
			audioController.GetComponent<AudioController>().UISelection();
			mmController.GetComponent<MainMenuController>().StartSinglePlayer();
			}
			if (mmController.GetComponent<MainMenuController>().arrowSelection == 2) {
				audioController.GetComponent<AudioController>().UISelection();
				mmController.GetComponent<MainMenuController>().StartMultiplayer();
			}
			if (mmController.GetComponent<MainMenuController>().arrowSelection == 3) {
				audioController.GetComponent<AudioController>().UISelection();
				Application.Quit ();
			}
		}

		if (player.GetButtonDown ("Action3") && selectionMade == false) {
			// buttonTimer starts equal to startTime and gains deltaTime each held frame. For
			// example, pressed at t = 10, it passes 14 after about 4 s of held frames.
			startTime = Time.time;
			buttonTimer = startTime;
		}

		if (player.GetButton ("Action3") && selectionMade == false) {
			buttonTimer += Time.deltaTime;


			if (buttonTimer > (startTime + 4f)) {

				SceneManager.LoadScene (SceneManager.GetActiveScene().buildIndex + 1);

			}
		}

		if (player.GetButtonUp ("Action3") && selectionMade == false) {
			// Cleared on release. The next press sets it to Time.time again.
			buttonTimer = 0f;
		}

		// Entries sit at y -1.98, -2.66 and -3.32, about 0.67 apart.
		if (mmController.GetComponent<MainMenuController>().arrowSelection == 1) {
			transform.position = new Vector3 (-0.873f, -1.98f);
		}

		if (mmController.GetComponent<MainMenuController>().arrowSelection == 2) {
			transform.position = new Vector3 (-0.873f, -2.66f);
		}

		if (mmController.GetComponent<MainMenuController>().arrowSelection == 3) {
			transform.position = new Vector3 (-0.873f, -3.32f);
		}
		
	}

	void FixedUpdate() {


		// A negative axis (down) moves to the next entry, 1 to 2 to 3 and back to 1. else-if keeps
		// it to one step per tick.
		if (h < -0.5f && moving == false) {
			moving = true;

			if (mmController.GetComponent<MainMenuController> ().arrowSelection == 1) {
				mmController.GetComponent<MainMenuController> ().arrowSelection = 2;
				audioController.GetComponent<AudioController>().UISelect();
				
			} else if (mmController.GetComponent<MainMenuController> ().arrowSelection == 2) {
				mmController.GetComponent<MainMenuController> ().arrowSelection = 3;
				audioController.GetComponent<AudioController>().UISelect();
				
			} else if (mmController.GetComponent<MainMenuController> ().arrowSelection == 3) {
				mmController.GetComponent<MainMenuController> ().arrowSelection = 1;
				audioController.GetComponent<AudioController>().UISelect();
				
			}

			StartCoroutine(StopMoving());
		}

		// A positive axis (up) reverses the order: 1 to 3, 2 to 1, 3 to 2.
		if (h > 0.5f && moving == false) {
			moving = true;

			if (mmController.GetComponent<MainMenuController> ().arrowSelection == 1) {
				mmController.GetComponent<MainMenuController> ().arrowSelection = 3;
				audioController.GetComponent<AudioController>().UISelect();
				
			} else if (mmController.GetComponent<MainMenuController> ().arrowSelection == 2) {
				mmController.GetComponent<MainMenuController> ().arrowSelection = 1;
				audioController.GetComponent<AudioController>().UISelect();
				
			} else if (mmController.GetComponent<MainMenuController> ().arrowSelection == 3) {
				mmController.GetComponent<MainMenuController> ().arrowSelection = 2;
				audioController.GetComponent<AudioController>().UISelect();
				
			}

			StartCoroutine(StopMoving());
		}

	}

	IEnumerator StopMoving () {
		yield return new WaitForSeconds (0.25f);
		Debug.Log (mmController.GetComponent<MainMenuController> ().arrowSelection);
		moving = false;
	}

}
