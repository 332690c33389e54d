/*
 * Shows its guidance sprite when the Human form enters and hides it on exit. With replay false it
 * deactivates after the first exit; with replay true it shows on every entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuidanceTrigger : TriggerController
{
    public Sprite guidance;
    public bool replay = false;
    // Start is called before the first frame update
    void Start()
    {
        allowedForms = new List<PlayerForm>()
        {
            PlayerForm.Human
        };
    }

    protected override void EnteredTrigger(GameObject player)
    {
        EventManager.Publish(new ShowGuidanceEvent(guidance, 0));
    }

    protected override void ExitedTrigger(GameObject player)
    {
        EventManager.Publish(new HideGuidanceEvent());
        if (!replay)
        {
            gameObject.SetActive(false);
        }
    }
}
