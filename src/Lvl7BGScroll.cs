using UnityEngine;

public class Lvl7BGScroll : MonoBehaviour
{
    public GameObject CameraController;
    public float speed;
    bool resetDone;
    Vector3 originalPosition;
    // Start is called before the first frame update
    void Start()
    {
        originalPosition = gameObject.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // Moves only while the Lvl7Cam on CameraController has cameraRight set, at speed units per
        // second.
        if (CameraController.GetComponent<Lvl7Cam>().cameraRight == true)
        {
            transform.Translate(Vector3.right * Time.deltaTime * speed);
        }
    }
}
