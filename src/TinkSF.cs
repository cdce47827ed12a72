/*
 * After 0.72 seconds it spawns bombPre at the bombSpawn marker's position and rotation, and it
 * destroys itself 2.5 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TinkSF : MonoBehaviour
{
    public GameObject audioController;
    public Transform bombPre;
    public Transform bombSpawn;

    void Start()
    {
        audioController = GameObject.Find("AudioController");

        StartCoroutine(Remove());
    }

    void Update()
    {
        
    }

    private IEnumerator Remove()
    {
        yield return new WaitForSeconds(0.72f);

        Instantiate(bombPre, bombSpawn.position, bombSpawn.rotation);

        yield return new WaitForSeconds(2.5f);

        Destroy(this.gameObject);
    }
}
