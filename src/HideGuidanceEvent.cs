/*
 * Dataless event; unlike ShowGuidanceEvent it carries no image or delay.
 */
using UnityEngine;

public class HideGuidanceEvent : Event
{
    public override string ToString()
    {
        return $"HideGuidanceEvent()";
    }
}
