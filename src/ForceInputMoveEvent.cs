/*
 * Dataless event; InputManager answers it by republishing the last movement axes.
 */
using UnityEngine;

public class ForceInputMoveEvent : Event
{
    public override string ToString()
    {
        return $"ForceInputMoveEvent()";
    }
}
