using UnityEngine;

public class Lvl1Hole : MonoBehaviour
{
    bool moved;
    public GameObject CameraController;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The hole moves once, on the first frame holeMoved is seen. After that it stays at the
        // fixed position.
        if (CameraController.GetComponent<Level1Cam>().holeMoved && !moved)
        {
            moved = true;
            gameObject.transform.position = new Vector3(65.82f, 1.77f, 0f);
        }
    }

}
