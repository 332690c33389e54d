/*
 * Dataless event; subscribers are matched by this type, not by any contents.
 */
using UnityEngine;

public class DecisionRequestEvent : Event
{
    public override string ToString()
    {
        return $"DecisionRequestEvent()";
    }
}
