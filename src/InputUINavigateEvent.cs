/*
 * Event carrying a UI navigation direction vector, published by InputManager only while in UI
 * mode.
 */
using UnityEngine;

public class InputUINavigateEvent : Event
{
    public InputUINavigateEvent(Vector2 _direction)
    {
        direction = _direction;
    }

    public Vector2 direction { get; }

    public override string ToString()
    {
        return $"InputUINavigateEvent(direction=" + direction.ToString("F4") + ")";
    }
}
