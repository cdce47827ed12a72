/*
 * Projectile stepped each physics tick toward local left at 10 units per second, destroyed after
 * 0.4 seconds, about 4 units of travel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Knife4 : MonoBehaviour
{
    int bulletSpeed = 10;

    void Start()
    {
        StartCoroutine(Remove());
    }
    void FixedUpdate()
    {
        transform.Translate(Vector3.left * Time.deltaTime * bulletSpeed);
    }

    IEnumerator Remove()
    {
        yield return new WaitForSeconds(0.4f);
        Destroy(this.gameObject);
    }
}
