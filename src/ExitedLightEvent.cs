/*
 * Dataless counterpart of EnteredLightEvent; EventManager dispatches it by type only.
 */
using UnityEngine;

public class ExitedLightEvent : Event
{
    public override string ToString()
    {
        return $"ExitedLightEvent()";
    }
}
