/*
 * Moves player 1's cursor across six character slots using Rewired input. Update reads the
 * horizontal axis, handles confirm (Jump) and back (Action1), and snaps the cursor to the slot's
 * fixed position when selection changes. FixedUpdate turns the axis into one-slot steps, and
 * StopMoving enforces a 0.25 s cooldown between steps. In multiplayer it reads CSP2.selection and
 * jumps over the slot player 2 is on. Confirming writes a character code to
 * MainMenuController.player1Char and sets CSMenu.P1Selected, which starts the intro.
 */
using UnityEngine;
using System.Collections;
using Rewired;

public class CSP1 : MonoBehaviour {

	public GameObject CameraController;
	public GameObject audioController;

	public int playerId = 0;
	Player player;
	float h;
	/// <summary>
	/// True during the 0.25 s cooldown after a step, so a held stick moves one slot per cooldown
	/// rather than one per physics tick.
	/// </summary>
	bool moving;
	/// <summary>
	/// False after selection changes until Update has moved the cursor and played that character's
	/// AltIdle.
	/// </summary>
	bool selected;
	/// <summary>
	/// Blocks all input while true. Start sets it and ScreenLoaded clears it after 0.3 s.
	/// Confirming or going back sets it for good.
	/// </summary>
	bool selectionMade;

	public GameObject CSP2;

	/// <summary>
	/// Slot index 1 to 6 from left to right. It stays -1 until Start sets it to 1.
	/// </summary>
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
		selection = 1;
		player = ReInput.players.GetPlayer(playerId);
		selectionMade = true;

		StartCoroutine (ScreenLoaded ());
	}
	
	void Update () {

		h = player.GetAxisRaw("Move Horizontal");

		// GetButton stays true while the button is held, but selectionMade is set inside this
		// block, so the confirm runs once.
		if (player.GetButton ("Jump") && !selectionMade) {
			audioController.GetComponent<AudioController>().UISelection();
			selectionMade = true;
			if (selection == 1) {
				bgPanel1.GetComponent<SpriteRenderer>().sprite = bgPanelSelected;
				// The stored code differs from the slot number. For example, slot 1 stores 2 and
				// slot 6 stores 1.
				GameObject.Find ("MainMenuController").GetComponent<MainMenuController> ().player1Char = 2;
			}
			if (selection == 2) {
				bgPanel2.GetComponent<SpriteRenderer>().sprite = bgPanelSelected; 
				GameObject.Find ("MainMenuController").GetComponent<MainMenuController> ().player1Char = 5;
			}
			if (selection == 3) {
				bgPanel3.GetComponent<SpriteRenderer>().sprite = bgPanelSelected;
				GameObject.Find ("MainMenuController").GetComponent<MainMenuController> ().player1Char = 6;
			}
			if (selection == 4) {
				bgPanel4.GetComponent<SpriteRenderer>().sprite = bgPanelSelected;
				GameObject.Find ("MainMenuController").GetComponent<MainMenuController> ().player1Char = 3;
			}
			if (selection == 5) {
				bgPanel5.GetComponent<SpriteRenderer>().sprite = bgPanelSelected;
				GameObject.Find ("MainMenuController").GetComponent<MainMenuController> ().player1Char = 4;
			}
			if (selection == 6) {
				bgPanel6.GetComponent<SpriteRenderer>().sprite = bgPanelSelected;
				GameObject.Find ("MainMenuController").GetComponent<MainMenuController> ().player1Char = 1;
			}
				CameraController.GetComponent<CSMenu> ().P1Selected = true;
			
		}

		// Runs once per change of selection. It places the cursor over the slot and starts that
		// character's AltIdle, then sets selected to stop repeats.
		if (selection == 1 && selected == false) {
			// Every slot shares y 0.631186. The x values run from about -7.24 to 8.26, roughly 3.1
			// apart.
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

		// Back only works before confirming. It destroys MainMenuController and loads build index
		// 1.
		if(player.GetButtonUp("Action1") && !selectionMade){
			selectionMade = true;
			Destroy (GameObject.Find ("MainMenuController"));
			UnityEngine.SceneManagement.SceneManager.LoadScene (1);
		}
	}

	void FixedUpdate () {

		// Single-player movement is clamped to slots 1 to 6. Hitting an end still starts the
		// cooldown.
		if (GameObject.Find ("MainMenuController").GetComponent<MainMenuController> ().multiplayer == false) {
			if (h > 0.5f && moving == false && selectionMade == false) {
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

			if (h < -0.5f && moving == false && selectionMade == false) {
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

					// Skips player 2's slot. For example, from slot 3 with player 2 on 4, the
					// cursor goes to 5. From 5 with player 2 on 6 there is nothing beyond, so it
					// stays on 5.
					if (CSP2.GetComponent<CSP2> ().selection == selection + 1) {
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
					// Mirror of the rightward case. From 4 with player 2 on 3 the cursor goes to
					// 2. From 2 with player 2 on 1 it stays on 2.
					if (CSP2.GetComponent<CSP2> ().selection == selection - 1) {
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
	/// Delay before input is accepted on entering the screen.
	/// </summary>
	IEnumerator ScreenLoaded () {
		yield return new WaitForSeconds (0.3f);
		selectionMade = false;
	}

	IEnumerator StopMoving () {
		yield return new WaitForSeconds (0.25f);
		Debug.Log (selection);
		moving = false;
	}
}
