using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Attached to the scream pulse spawned when the player uses their scream ability as the radio demon.
/// Handles the elimination conditions of such an object when it contacts the player, destroys the pulse 
/// after a certain time, and will call the destruction method of destroyable objects when they are hit
/// by the object.
/// </summary>
public class ScreamPulseController : MonoBehaviour
{
    public AudioSource destroySound;
    bool contaced;

    void Start()
    {
        StartCoroutine(DestroyThis());
    }

    IEnumerator DestroyThis()
    {
        // The pulse is removed after 4 seconds whatever it hits.
        yield return new WaitForSeconds(4);
        Destroy(gameObject);
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        // The sound plays once per pulse, on first contact, 0.12 s later to line up with the
        // destructable delay.
        if (!contaced)
        {
            contaced = true;
            StartCoroutine(PlayDestroySound());
        }
        // Every trigger contact is checked, so one pulse can destroy many objects.
        DestructableController destructable = coll.gameObject.GetComponent<DestructableController>();
        if (destructable != null)
        {
            destructable.DestroyObject();
        }
    }

    IEnumerator PlayDestroySound()
    {
        yield return new WaitForSeconds(0.12f);
        destroySound.Play();
    }
}
