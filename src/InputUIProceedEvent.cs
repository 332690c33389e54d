/*
 * Dataless event InputManager publishes on a proceed input in UI mode.
 */
using UnityEngine;

public class InputUIProceedEvent : Event
{
    public override string ToString()
    {
        return $"InputUIProceedEvent()";
    }
}
