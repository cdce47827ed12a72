/*
 * Waits 1.13 seconds, then spawns the arrow prefab at firePoint's position and rotation and plays
 * the archer shot sound through the named AudioController, lingering 2.5 seconds before
 * self-destruction.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RangerSF : MonoBehaviour
{
    public GameObject audioController;

    public Transform arrow;
    public Transform firePoint;
    void Start()
    {
        audioController = GameObject.Find("AudioController");
        StartCoroutine(Remove());
    }
    void Update()
    {
        
    }

    IEnumerator Remove()
    {
        yield return new WaitForSeconds(1.13f);
        Instantiate(arrow, firePoint.position, firePoint.rotation);
        audioController.GetComponent<AudioController>().ArcherShoot();
        yield return new WaitForSeconds(2.5f);
        Destroy(this.gameObject);
    }
}
