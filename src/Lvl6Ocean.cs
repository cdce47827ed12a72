/*
 * Scrolls this ocean object rightward while the camera controller's Lvl6Cam reports cameraRight,
 * and sends Animator triggers BG2 through BG6 once each as that component's matching night flags
 * turn true. Checks run every frame in order, so several triggers can fire in the same frame.
 */
using UnityEngine;

public class Lvl6Ocean : MonoBehaviour
{
    public GameObject CameraController;
    Animator anim;
    /// <summary>
    /// These latch once their trigger is sent and are never cleared, so a night flag that drops and
    /// rises again does not re-fire.
    /// </summary>
    bool switchedBG2;
    bool switchedBG3;
    bool switchedBG4;
    bool switchedBG5;
    bool switchedBG6;

    void Start()
    {
        // Requires an Animator on this same GameObject.
        anim = GetComponent<Animator>();
    }

    void Update()
    {
        // CameraController must carry a Lvl6Cam component, looked up again on each check.
        if (CameraController.GetComponent<Lvl6Cam>().cameraRight)
        {
            // Moves 0.9 units per second along local right, independent of frame rate.
            transform.Translate(Vector3.right * Time.deltaTime * 0.9f);
        }
        if(CameraController.GetComponent<Lvl6Cam>().nightBG2 && !switchedBG2)
        {
            switchedBG2 = true;
            anim.SetTrigger("BG2");
        }
        if (CameraController.GetComponent<Lvl6Cam>().nightBG3 && !switchedBG3)
        {
            switchedBG3 = true;
            anim.SetTrigger("BG3");
        }
        if (CameraController.GetComponent<Lvl6Cam>().nightBG4 && !switchedBG4)
        {
            switchedBG4 = true;
            anim.SetTrigger("BG4");
        }
        if (CameraController.GetComponent<Lvl6Cam>().nightBG5 && !switchedBG5)
        {
            switchedBG5 = true;
            anim.SetTrigger("BG5");
        }
        if (CameraController.GetComponent<Lvl6Cam>().nightBG6 && !switchedBG6)
        {
            switchedBG6 = true;
            anim.SetTrigger("BG6");
        }
    }
}
