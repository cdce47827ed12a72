using UnityEngine;

public class Lvl2BGScroll : MonoBehaviour
{
    public GameObject CameraController;
    public float speed;
	// Use this for initialization
	void Start ()
    {

    }
	
	// Update is called once per frame
	void Update ()
    {
        // Scrolls at the Inspector speed only while Lvl2Cam's cameraRight is set.
        if(CameraController.GetComponent<Lvl2Cam>().cameraRight)
        {
            transform.Translate(Vector3.right * Time.deltaTime * speed);
        }
	}
}
