/*
 * Short-lived effect whose only behavior is destroying its own object 0.6 seconds after Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IceNova : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(Remove());
    }
    void Update()
    {

    }

    IEnumerator Remove()
    {
        yield return new WaitForSeconds(0.6f);
        Destroy(this.gameObject);
    }
}
