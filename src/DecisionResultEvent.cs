/*
 * Event carrying one yes-or-no answer in decision, fixed at construction and read-only afterwards.
 */
using UnityEngine;

public class DecisionResultEvent : Event
{
    public DecisionResultEvent(bool _decision)
    {
        decision = _decision;
    }

    public bool decision { get; }

    public override string ToString()
    {
        return "DecisionResultEvent(decision=" + decision.ToString() + ")";
    }
}
