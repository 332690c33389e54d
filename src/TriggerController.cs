/*
 * Base for 2D triggers that track one player object at a time. When an object whose
 * PlayerFormSpecifier form is in allowedForms enters, it is recorded and EnteredTrigger runs. Each
 * stay callback then calls StayedInTrigger, and when that same object exits, ExitedTrigger runs
 * and the record is cleared. Subclasses must fill allowedForms before the first entry.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class TriggerController : MonoBehaviour
{
    protected List<PlayerForm> allowedForms;
    private GameObject triggeringPlayer;

    protected virtual void EnteredTrigger(GameObject player)
    {
    }
    protected virtual void StayedInTrigger(GameObject player)
    {       
    }
    protected virtual void ExitedTrigger(GameObject player)
    {     
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        GameObject newPlayer = collider.gameObject;
        PlayerFormSpecifier specifier = newPlayer.GetComponent<PlayerFormSpecifier>();
        // Objects without a PlayerFormSpecifier are ignored, and a new allowed entry replaces the
        // recorded object.
        if (specifier != null && allowedForms.Contains(specifier.form))
        {
            triggeringPlayer = newPlayer;
            EnteredTrigger(newPlayer);
        }
    }

    void OnTriggerStay2D(Collider2D collider)
    {
        // Fires for any collider staying, not only the recorded one.
        if (triggeringPlayer != null)
        {
            StayedInTrigger(triggeringPlayer);
        }
    }

    void OnTriggerExit2D(Collider2D collider)
    {
        if (triggeringPlayer != null && collider.gameObject == triggeringPlayer)
        {
            ExitedTrigger(triggeringPlayer);
            triggeringPlayer = null;
        }
    }
}
