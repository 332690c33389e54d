/*
 * When a Human or EyeMonster form enters, activates the assigned object and deactivates this
 * trigger, so it fires only once.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnableGameObjectTrigger : TriggerController
{
    public GameObject toEnable;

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
        toEnable.SetActive(true);
        gameObject.SetActive(false);
    }
}
