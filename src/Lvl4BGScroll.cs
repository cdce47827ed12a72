using UnityEngine;

/// <summary>
/// Moves the background right only while Lvl4Cam's cameraRight is set, at this object's own speed.
/// </summary>
public class Lvl4BGScroll : MonoBehaviour
{
    public GameObject CameraController;
    public float speed;

    private bool resetDone;
    private Vector3 originalPosition;

    // Start is called before the first frame update
    void Start()
    {
        originalPosition = gameObject.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (CameraController.GetComponent<Lvl4Cam>().cameraRight)
        {
            transform.Translate(Vector3.right * Time.deltaTime * speed);
        }
    }
}
