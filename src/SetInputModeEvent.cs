/*
 * Event naming the InputMode to switch to; InputManager ignores it when already in that mode.
 */
using UnityEngine;

public class SetInputModeEvent : Event
{
    public SetInputModeEvent(InputMode _mode)
    {
        mode = _mode;
    }

    public InputMode mode { get; }

    public override string ToString()
    {
        return $"SetInputModeEvent(mode={mode})";
    }
}
