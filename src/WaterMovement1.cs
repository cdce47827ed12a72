using UnityEngine;
using System.Collections;

public class WaterMovement1 : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		StartCoroutine(StartLevel());

	}
	
	// Update is called once per frame
	void Update () {

		

	}

	/// <summary>
	/// Toggles the renderer on and off every 1.4 s, forever; each pass starts a fresh coroutine
	/// instead of looping.
	/// </summary>
	IEnumerator StartLevel () {


		yield return new WaitForSeconds (1.4f);
		gameObject.GetComponent<Renderer>().enabled = true;

		yield return new WaitForSeconds (1.4f);
		gameObject.GetComponent<Renderer>().enabled = false;

		StartCoroutine (StartLevel());

		
	}
}
