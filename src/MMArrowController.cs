/*
 * Holds a two-value selection that starts at 1. Only a positive vertical axis above 0.5 changes
 * it, stepping it up to 2 and holding it there, with a 0.25 s cooldown set by StopMoving.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Rewired;

public class MMArrowController : MonoBehaviour {

	public GameObject mmController;
	public GameObject audioController;

	public int playerId = 0;
	Player player;
	public int selection;
	float h;
	bool moving;

	// Use this for initialization
	void Start () {
		selection = 1;
		player = ReInput.players.GetPlayer(playerId);
	}
	

	void Update () {

		h = player.GetAxisRaw("Move Vertical");
		
	}

	void FixedUpdate() {

		if (h > 0.5f && moving == false) {
			moving = true;


				// At 2 the value is kept and no sound plays, but the cooldown still starts.
				if (selection < 2) {
					selection += 1;
				audioController.GetComponent<AudioController>().UISelect();
				} else {
					selection = 2;
				}

			StartCoroutine(StopMoving());
		}

	}

	IEnumerator StopMoving () {
		yield return new WaitForSeconds (0.25f);
		Debug.Log (selection);
		moving = false;
	}
}
