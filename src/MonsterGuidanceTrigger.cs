/*
 * When the EyeMonster form enters, plays a timed tutorial. After 6 seconds it shows the shift
 * guidance for 6 seconds, then after a 1-second gap the interact guidance for 6 seconds. The
 * tripped flag blocks re-entry until 6 seconds after the last hide, 25 seconds in total.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MonsterGuidanceTrigger : TriggerController
{
    public Sprite shiftGuidance;
    public Sprite interactGuidance;

    private bool tripped = false;
    // Start is called before the first frame update
    void Start()
    {
        allowedForms = new List<PlayerForm>()
        {
            PlayerForm.EyeMonster
        };
    }

    protected override void EnteredTrigger(GameObject player)
    {
        if (tripped)
            return;
        tripped = true;
        StartCoroutine(ShowGuidances());
    }

    IEnumerator ShowGuidances()
    {
        yield return new WaitForSeconds(6);
        // With false, the sanity manager resumes changing sanity.
        EventManager.Publish(new UIActiveEvent(false));
        EventManager.Publish(new ShowGuidanceEvent(shiftGuidance, 0));
        yield return new WaitForSeconds(6);
        EventManager.Publish(new HideGuidanceEvent());
        yield return new WaitForSeconds(1);
        EventManager.Publish(new ShowGuidanceEvent(interactGuidance, 0));
        yield return new WaitForSeconds(6);
        EventManager.Publish(new HideGuidanceEvent());
        yield return new WaitForSeconds(6);
        tripped = false;
    }
}
