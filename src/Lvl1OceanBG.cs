/*
 * Scrolls the level-one ocean background right at 0.9 units per second while Level1Cam's
 * cameraRight is set, and switches to night backgrounds as Level1Cam raises its nightBG flags.
 * Each flag fires its animator trigger once, latched by a matching switched field, so the change
 * happens on the first frame the flag is seen and never repeats.
 */
using UnityEngine;

public class Lvl1OceanBG : MonoBehaviour
{
    public GameObject CameraController;
    Animator anim;
    bool switchedBG2, switchedBG3, switchedBG4, switchedBG5, switchedBG6;
    // Use this for initialization
    void Start ()
    {
        anim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        if(CameraController.GetComponent<Level1Cam>().cameraRight)
        {
            // This is slower than the camera's 1.2, so the background falls 0.3 units per second
            // behind the view while scrolling.
            transform.Translate(Vector3.right * Time.deltaTime * 0.9f);
        }
        if(CameraController.GetComponent<Level1Cam>().nightBG2 == true && !switchedBG2)
        {
            switchedBG2 = true;
            anim.SetTrigger("BG2");
        }
        if(CameraController.GetComponent<Level1Cam>().nightBG3 == true && !switchedBG3)
        {
            switchedBG3 = true;
            anim.SetTrigger("BG3");
        }
        if(CameraController.GetComponent<Level1Cam>().nightBG4 == true && !switchedBG4)
        {
            switchedBG4 = true;
            anim.SetTrigger("BG4");
        }
        if (CameraController.GetComponent<Level1Cam>().nightBG5 == true && !switchedBG5)
        {
            switchedBG5 = true;
            anim.SetTrigger("BG5");
        }
        if (CameraController.GetComponent<Level1Cam>().nightBG6 == true && !switchedBG6)
        {
            switchedBG6 = true;
            anim.SetTrigger("BG6");
        }
    }
}
