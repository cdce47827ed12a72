using UnityEngine;

/// <summary>
/// One of the six heroes on the character select screen. When a cursor arrives, the hero plays its
/// alternate idle and its showcase effect (the hero's *SF prefab) is spawned where it stands.
/// </summary>
public class CSChar : MonoBehaviour
{
    public Transform showcase;
    Animator anim;

    void Awake()
    {
        anim = GetComponent<Animator>();
    }

    public void AltIdle()
    {
        anim.SetTrigger("AltIdle");
        Instantiate(showcase, transform.position, transform.rotation);
    }
}
