/*
 * Base for pickups that only the Human form can collect. On entry it runs CollectAction and
 * deactivates the object only when that returns true, so a refused pickup stays.
 */
using System.Collections.Generic;
using UnityEngine;
using Debug = UnityEngine.Debug;

public abstract class Collectable : TriggerController
{
    void Awake()
    {      
        allowedForms = new List<PlayerForm>()
        {
            PlayerForm.Human
        };
    }

    protected override void EnteredTrigger(GameObject player)
    {
        if(CollectAction())
        {
            gameObject.SetActive(false);
        }
    }

    // Return true for success
    protected abstract bool CollectAction();
}
