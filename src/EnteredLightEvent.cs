/*
 * Dataless event type paired with ExitedLightEvent; subscribers match on type only.
 */
using UnityEngine;

public class EnteredLightEvent : Event
{
    public override string ToString()
    {
        return $"EnteredLightEvent()";
    }
}
