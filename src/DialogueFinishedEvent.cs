/*
 * Carries the id of a dialogue that DialogueManager has just finished.
 */
using UnityEngine;

public class DialogueFinishedEvent : Event
{
    public DialogueFinishedEvent(int _id)
    {
        id = _id;
    }

    public int id { get; }

    public override string ToString()
    {
        return $"DialogueFinishedEvent(id={id})";
    }
}
