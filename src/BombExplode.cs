/*
 * An explosion effect that removes itself 0.8 seconds after it starts. Its Update does nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BombExplode : MonoBehaviour
{
    
    void Start()
    {
        StartCoroutine(Remove());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator Remove()
    {
        yield return new WaitForSeconds(.8f);
        Destroy(gameObject);
    }
}
