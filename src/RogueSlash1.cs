/*
 * Brief slash effect moving along local x at 7 units per second each physics tick, destroyed after
 * 0.08 seconds, about 0.56 units of travel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RogueSlash1 : MonoBehaviour
{
    int bulletSpeed = 7;

    void Start()
    {
        StartCoroutine(Remove());

    }
    void FixedUpdate()
    {
        transform.Translate(Vector3.right * Time.deltaTime * bulletSpeed);
    }

    IEnumerator Remove()
    {
        yield return new WaitForSeconds(0.08f);
        Destroy(this.gameObject);
    }
}
