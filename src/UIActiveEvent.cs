/*
 * Event flagging UI on or off; InputManager saves, then restores, the prior input mode.
 */
using UnityEngine;

public class UIActiveEvent : Event
{
    public UIActiveEvent(bool _active)
    {
        active = _active;
    }

    public bool active { get; }

    public override string ToString()
    {
        return "UIActiveEvent(active=" + active.ToString() + ")";
    }
}
