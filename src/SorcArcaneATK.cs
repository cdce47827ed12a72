/*
 * Component whose Start and Update callbacks both do nothing.
 */
using UnityEngine;
using Pathfinding;

public class SorcArcaneATK : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
