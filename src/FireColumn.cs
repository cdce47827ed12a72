/*
 * A fire column effect that destroys itself 1.2 seconds after Start. Its Update is empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FireColumn : MonoBehaviour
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
        yield return new WaitForSeconds(1.2f);
        Destroy(gameObject);
    }
}
