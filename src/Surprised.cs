/*
 * Start begins a coroutine that destroys the object 1.25 seconds after it appears.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Surprised : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(Remove());
    }

    void Update()
    {
        
    }

    private IEnumerator Remove()
    {
        yield return new WaitForSeconds(1.25f);

        Destroy(this.gameObject);
    }
}
