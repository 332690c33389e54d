/*
 * Event carrying a float health change; PlayerMovement subscribes to it with HealthUpdate.
 */
using UnityEngine;

public class DidHealthChangeEvent : Event
{
    public DidHealthChangeEvent(float _change)
    {
        change = _change;
    }

    public float change { get; }

    public override string ToString()
    {
        return $"DidHealthChangeEvent(change={change})";
    }
}
