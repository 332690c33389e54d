/*
 * Publishes a DialogueEvent with the assigned dialogue, start delay and id when a Human or
 * EyeMonster form enters, marks itself as published, and deactivates itself on exit. DialogueEvent
 * carries that data, and its constructors set special_event to false and startDelay and id to zero
 * wherever they are not given.
 */
using System.Collections.Generic;
using UnityEngine;

public class DialogueTrigger : TriggerController
{
    public Dialogue dialogue;
    public float delay;

    public int id;
    /// <summary>
    /// Cleared in Awake and set on entry, so it reads true once this trigger has fired.
    /// </summary>
    public bool PUBLISHED;

    void Awake()
    {
        allowedForms = new List<PlayerForm>()
        {
            PlayerForm.Human,
            PlayerForm.EyeMonster
        };
        PUBLISHED = false;
    }

    protected override void EnteredTrigger(GameObject player)
    {
        EventManager.Publish(new DialogueEvent(dialogue, delay, id));
        PUBLISHED = true;
    }

    protected override void ExitedTrigger(GameObject player)
    {
        gameObject.SetActive(false);
    }
}

class DialogueEvent
{
    public Dialogue dialogue;
    public bool special_event;
    public float startDelay;
    public int id;

    public DialogueEvent(Dialogue d)
    {
        dialogue = d;
        special_event = false;
        startDelay = 0;
        id = 0;
    }

    /// <summary>
    /// This is the only constructor that can set special_event.
    /// </summary>
    public DialogueEvent(Dialogue d, bool spec)
    {
        dialogue = d;
        special_event = spec;
        startDelay = 0;
        id = 0;
    }

    public DialogueEvent(Dialogue d, float delay)
    {
        dialogue = d;
        special_event = false;
        startDelay = delay;
        id = 0;
    }

    public DialogueEvent(Dialogue d, float delay, int i)
    {
        dialogue = d;
        special_event = false;
        startDelay = delay;
        id = i;
    }

    /// <summary>
    /// A whole-number argument such as DialogueEvent(d, 3) binds here as an id, not to the float
    /// delay overload.
    /// </summary>
    public DialogueEvent(Dialogue d, int i)
    {
        dialogue = d;
        special_event = false;
        startDelay = 0;
        id = i;
    }
}
