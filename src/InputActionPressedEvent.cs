/*
 * Dataless event InputManager publishes when the action input's value exceeds zero.
 */
using UnityEngine;

public class InputActionPressedEvent : Event
{
    public override string ToString()
    {
        return $"InputActionPressedEvent()";
    }
}
