/*
 * Moves player 2's cursor across the same six character slots as CSP1, reading Rewired player 1
 * and starting on slot 6. Update handles the axis, confirm and back, and repositions the cursor.
 * FixedUpdate steps the selection with a 0.25 s cooldown and, in multiplayer, skips the slot held
 * by CSP1. Confirming writes MainMenuController.player2Char and sets CSMenu.P2Selected, which
 * CSMenu needs together with P1Selected before the two-player intro runs.
 */
using UnityEngine;
using System.Collections;
using Rewired;

public class CSP2 : MonoBehaviour {

	public GameObject CameraController;
	public GameObject audioController;

	/// <summary>
	/// Rewired player index, so 1 is the second player.
	/// </summary>
	public int playerId = 1;
	Player player;
	float h;
	bool moving;
	bool selected;
	/// <summary>
	/// Unlike CSP1, this starts false with no load delay, so input is accepted from the first
	/// frame.
	/// </summary>
	bool selectionMade;

	public GameObject CSP1;

	public int selection = -1;
	public GameObject barb;
	public GameObject ranger;
	public GameObject thief;
	public GameObject sorc;
	public GameObject tink;
	public GameObject knight;

	public GameObject bgPanel1;
	public GameObject bgPanel2;
	public GameObject bgPanel3;
	public GameObject bgPanel4;
	public GameObject bgPanel5;
	public GameObject bgPanel6;

	public Sprite bgPanelSelected;
	public Sprite bgPanelNormal;

	void Start () {
		// Starts on the rightmost slot, while player 1 starts on slot 1, so the cursors begin
		// apart.
		selection = 6;
		player = ReInput.players.GetPlayer(playerId);
	}
	
	void Update () {

		h = player.GetAxisRaw("Move Horizontal");

		// Held-button check, made one-shot by setting selectionMade inside the block.
		if (player.GetButton ("Jump") && !selectionMade) {
			audioController.GetComponent<AudioController>().UISelection();
			selectionMade = true;
			if (selection == 1) {
				bgPanel1.GetComponent<SpriteRenderer>().sprite = bgPanelSelected;
				// Uses the same slot-to-code mapping as player 1, for example slot 1 stores 2.
				GameObject.Find ("MainMenuController").GetComponent<MainMenuController> ().player2Char = 2;
			}
			if (selection == 2) {
				bgPanel2.GetComponent<SpriteRenderer>().sprite = bgPanelSelected; 
				GameObject.Find ("MainMenuController").GetComponent<MainMenuController> ().player2Char = 5;
			}
			if (selection == 3) {
				bgPanel3.GetComponent<SpriteRenderer>().sprite = bgPanelSelected;
				GameObject.Find ("MainMenuController").GetComponent<MainMenuController> ().player2Char = 6;
			}
			if (selection == 4) {
				bgPanel4.GetComponent<SpriteRenderer>().sprite = bgPanelSelected;
				GameObject.Find ("MainMenuController").GetComponent<MainMenuController> ().player2Char = 3;
			}
			if (selection == 5) {
				bgPanel5.GetComponent<SpriteRenderer>().sprite = bgPanelSelected;
				GameObject.Find ("MainMenuController").GetComponent<MainMenuController> ().player2Char = 4;
			}
			if (selection == 6) {
				bgPanel6.GetComponent<SpriteRenderer>().sprite = bgPanelSelected;
				GameObject.Find ("MainMenuController").GetComponent<MainMenuController> ().player2Char = 1;
			}
				// Only counts in multiplayer, where CSMenu waits for both flags.
				CameraController.GetComponent<CSMenu> ().P2Selected = true;
			
		}

		// Repositions once per change at the same x positions as CSP1, then sets selected.
		if (selection == 1 && selected == false) {
			transform.position = new Vector3 (-7.243705f, 0.631186f);
			barb.GetComponent<CSChar> ().AltIdle ();
			selected = true;
		}

		if (selection == 2 && selected == false) {
			transform.position = new Vector3 (-4.111f, 0.631186f);
			ranger.GetComponent<CSChar> ().AltIdle ();
			selected = true;
		}

		if (selection == 3 && selected == false) {
			transform.position = new Vector3 (-0.98f, 0.631186f);
			thief.GetComponent<CSChar> ().AltIdle ();
			selected = true;
		}

		if (selection == 4 && selected == false) {
			transform.position = new Vector3 (2.08f, 0.631186f);
			sorc.GetComponent<CSChar> ().AltIdle ();
			selected = true;
		}

		if (selection == 5 && selected == false) {
			transform.position = new Vector3 (5.21f, 0.631186f);
			tink.GetComponent<CSChar> ().AltIdle ();
			selected = true;
		}

		if (selection == 6 && selected == false) {
			transform.position = new Vector3 (8.26f, 0.631186f);
			knight.GetComponent<CSChar> ().AltIdle ();
			selected = true;
		}

		// Back before confirming destroys MainMenuController and loads build index 1.
		if(player.GetButtonUp("Action1") && !selectionMade){
			selectionMade = true;
			Destroy (GameObject.Find ("MainMenuController"));
			UnityEngine.SceneManagement.SceneManager.LoadScene (1);
		}
	}

	void FixedUpdate () {

		// Single-player stepping is clamped to slots 1 to 6.
		if (GameObject.Find ("MainMenuController").GetComponent<MainMenuController> ().multiplayer == false) {
			if ((h > 0.5f) && (moving == false) && (selectionMade == false)) {
				moving = true;

				if (selection < 6) {
					selection += 1;
					selected = false;
					audioController.GetComponent<AudioController>().UISelect();
				} else {
					selection = 6;
				}

				StartCoroutine (StopMoving ());
			}

			if ((h < -0.5f) && (moving == false) && (selectionMade == false)) {
				moving = true;

				if (selection > 1) {
					selection -= 1;
					selected = false;
					audioController.GetComponent<AudioController>().UISelect();

				} else {
					selection = 1;
					selected = false;
				}

				StartCoroutine (StopMoving ());
			}
		} else {
			if (h > 0.5f && moving == false && selectionMade == false) {
				moving = true;

				if (selection < 6) {

					// Jumps over player 1's slot. For example, from 2 with player 1 on 3 the
					// cursor goes to 4. From 5 with player 1 on 6 it stays on 5.
					if (CSP1.GetComponent<CSP1> ().selection == selection + 1) {
						if (selection != 5) {
							selection = selection + 2;
							selected = false;
							audioController.GetComponent<AudioController>().UISelect();
						} else {
							selection = 5;
							selected = false;
						}
					} else {
						audioController.GetComponent<AudioController>().UISelect();
						selection += 1;
						selected = false;
					}
				} else {
					selection = 6;
					selected = false;
				}

				StartCoroutine (StopMoving ());
			}

			if (h < -0.5f && moving == false && selectionMade == false) {
				moving = true;

				if (selection > 1) {
					// From 3 with player 1 on 2 the cursor goes to 1. From 2 with player 1 on 1 it
					// stays on 2.
					if (CSP1.GetComponent<CSP1> ().selection == selection - 1) {
						if (selection != 2) {
							selection = selection - 2;
							selected = false;
							audioController.GetComponent<AudioController>().UISelect();
						} else {
							selection = 2;
							selected = false;
						}
					} else {
						audioController.GetComponent<AudioController>().UISelect();
						selection -= 1;
						selected = false;
					}
				} else {
					selection = 1;
					selected = false;
				}

				StartCoroutine (StopMoving ());
			}
		}
	}

	/// <summary>
	/// Clears the step cooldown 0.25 s after a move.
	/// </summary>
	IEnumerator StopMoving () {
		yield return new WaitForSeconds (0.25f);
		moving = false;
	}
}
