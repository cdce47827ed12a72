/*
 * Polls LevelController.playersStop four times a second. The first time it reads false, it
 * switches this object to the "GO" tag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StopGo : MonoBehaviour
{
    public GameObject CameraController;
    BoxCollider2D m_Collider;

    bool changed = false;

    // Start is called before the first frame update
    void Start()
    {
        // Safe before m_Collider is assigned, because the first check waits 0.25 seconds.
        StartCoroutine(CheckStop());
        m_Collider = GetComponent<BoxCollider2D>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator CheckStop()
    {
        yield return new WaitForSeconds(0.25f);

        if (!CameraController.GetComponent<LevelController>().playersStop && !changed)
        {
            changed = true;
            // The collider is turned off during the tag change and back on 0.05 seconds later.
            m_Collider.enabled = false;
            gameObject.tag = "GO";
            Debug.Log("GO!");
            yield return new WaitForSeconds(0.05f);
            m_Collider.enabled = true;
            
        }

        StartCoroutine(CheckStop());
    }
}
