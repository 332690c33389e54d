/*
 * Shows the chest guidance sprite at once while the Human form stands in the trigger and hides it
 * again on exit. It also listens for form changes, and once the form becomes Disabled it hides the
 * guidance and deactivates itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChestGuidanceTrigger : TriggerController
{
    public Sprite chestGuidance;

    void Start()
    {
        EventManager.Subscribe<DidChangeFormEvent>(this, ChangedFormHandler);
        allowedForms = new List<PlayerForm>()
        {
            PlayerForm.Human
        };
    }

    protected override void EnteredTrigger(GameObject player)
    {
        EventManager.Publish(new ShowGuidanceEvent(chestGuidance, 0));
    }

    protected override void ExitedTrigger(GameObject player)
    {
        EventManager.Publish(new HideGuidanceEvent());
    }

    void ChangedFormHandler(DidChangeFormEvent dcfe)
    {
        // After deactivation, later entries no longer show the guidance.
        if (dcfe.form == PlayerForm.Disabled)
        {
            EventManager.Publish(new HideGuidanceEvent());
            gameObject.SetActive(false);
        }
    }
}
