/*
 * Announces when a Human or EyeMonster form enters or leaves this light. The sanity manager counts
 * these events to tell whether the player is under any light.
 */
using System.Collections.Generic;
using UnityEngine;

public class LightTrigger : TriggerController
{
    void Awake()
    {      
        allowedForms = new List<PlayerForm>()
        {
            PlayerForm.Human,
            PlayerForm.EyeMonster
        };
    }

    protected override void EnteredTrigger(GameObject player)
    {
        EventManager.Publish(new EnteredLightEvent());
    }

    protected override void ExitedTrigger(GameObject player)
    {
        EventManager.Publish(new ExitedLightEvent());
    }
}
