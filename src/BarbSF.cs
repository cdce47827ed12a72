/*
 * Spawned effect that waits 0.65 seconds, slides along its local x axis at 3 units per second for
 * one second, rests three more seconds, then destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BarbSF : MonoBehaviour
{
    bool moving;
    void Start()
    {
        StartCoroutine(Remove());

        // A float roll below 5 out of 0 to 10 is about a half chance; the other half keep their
        // spawn rotation, which also sets the local direction that Translate uses.
        if(Random.Range(0f, 10f) < 5)
        {
            Quaternion r = transform.rotation;
            r.y = 180;
            r.x = 0;
            transform.rotation = r;
        }
    }
    void Update()
    {
        if(moving)
        {
            transform.Translate(Vector3.right * Time.deltaTime * 3);
        }
    }

    IEnumerator Remove()
    {
        yield return new WaitForSeconds(0.65f);
        moving = true;
        yield return new WaitForSeconds(1);
        moving = false;
        yield return new WaitForSeconds(3);
        Destroy(this.gameObject);
    }
}
