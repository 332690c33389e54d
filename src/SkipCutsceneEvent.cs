/*
 * Dataless event InputManager publishes on the skip input, only in UI mode.
 */
using UnityEngine;

public class SkipCutsceneEvent : Event
{
    public override string ToString()
    {
        return $"SkipCutsceneEvent()";
    }
}
