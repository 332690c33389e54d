/*
 * Requests a form switch either by direction, which cycles through unlocked forms, or by a named
 * form. specified records which constructor ran, and the other property keeps its default value.
 */
using UnityEngine;

public class ChangeFormEvent : Event
{
    public enum Direction
    {
        Left,
        Right,
    }

    public ChangeFormEvent(Direction _direction)
    {
        specified = false;
        direction = _direction;
    }

    public ChangeFormEvent(PlayerForm _form)
    {
        specified = true;
        form = _form;
    }

    public bool specified { get; }
    public PlayerForm form { get; }
    public Direction direction { get; }

    public override string ToString()
    {
        return $"ChangeFormEvent(specified={specified}, form={form}, direction={direction})";
    }
}
