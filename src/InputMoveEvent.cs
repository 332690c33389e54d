/*
 * Event carrying 2D move axes; PlayerMovement scales them by maxSpeed into its desired velocity.
 */
using UnityEngine;

public class InputMoveEvent : Event
{
    public InputMoveEvent(Vector2 _axes)
    {
        axes = _axes;
    }

    public Vector2 axes { get; }

    public override string ToString()
    {
        return $"InputMoveEvent(axes=" + axes.ToString("F4") + ")";
    }
}
