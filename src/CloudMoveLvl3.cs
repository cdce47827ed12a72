using UnityEngine;

public class CloudMoveLvl3 : MonoBehaviour {

    [SerializeField]
    GameObject CameraController;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Drifts left slowly. While Lvl3Cam scrolls, moves right at a net 0.86 units per second.
        this.transform.Translate(Vector3.left * Time.deltaTime * 0.14f);
        if (CameraController.GetComponent<Lvl3Cam>().cameraRight == true)
        {
            this.transform.Translate(Vector3.right * Time.deltaTime * 1f);
        }
	}
}
