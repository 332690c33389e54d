/*
 * Dataless event InputManager publishes when the action input's value is zero or below.
 */
using UnityEngine;

public class InputActionReleasedEvent : Event
{
    public override string ToString()
    {
        return $"InputActionReleasedEvent()";
    }
}
