/*
 * Mirrored slash that moves toward local left at 7 units per second and destroys itself after 0.08
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RogueSlash2 : MonoBehaviour
{
    int bulletSpeed = 7;

    void Start()
    {
        // Negating x scale flips the sprite to face its direction of travel; Translate's local
        // direction ignores scale, so movement is unchanged.
        Vector3 aScale = this.transform.localScale;
        aScale.x = aScale.x * -1;
        transform.localScale = aScale;
        StartCoroutine(Remove());
    }
    void FixedUpdate()
    {
        transform.Translate(Vector3.left * Time.deltaTime * bulletSpeed);
    }

    IEnumerator Remove()
    {
        yield return new WaitForSeconds(0.08f);
        Destroy(this.gameObject);
    }
}
