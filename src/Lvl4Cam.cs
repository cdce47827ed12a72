using UnityEngine;

public class Lvl4Cam : MonoBehaviour
{
    public bool cameraRight;
    public bool bossFightStarted;
    public bool bansheeDead;
}
