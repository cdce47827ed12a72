/*
 * Holds still for 0.65 seconds, slides right for 0.15 seconds, then waits 3 seconds and destroys
 * itself; the coroutine controls movement only through the moving flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ThiefSF : MonoBehaviour
{
    private bool moving;

    void Start()
    {
        StartCoroutine(Remove());
    }

    void FixedUpdate()
    {
        // At 3 units per second over 0.15 seconds the slide covers about 0.45 units.
        if (moving == true)
            transform.Translate(Vector3.right * Time.deltaTime * 3);
    }

    private IEnumerator Remove()
    {
        yield return new WaitForSeconds(0.65f);

        moving = true;

        yield return new WaitForSeconds(0.15f);

        moving = false;

        yield return new WaitForSeconds(3f);

        Destroy(this.gameObject);
    }
}
