/*
 * Published by PlayerFormManager after a form switch, carrying the form now active, possibly
 * Disabled.
 */
using UnityEngine;

public class DidChangeFormEvent : Event
{
    public DidChangeFormEvent(PlayerForm _form)
    {
        form = _form;
    }

    public PlayerForm form { get; }

    public override string ToString()
    {
        return $"DidChangeFormEvent(form={form})";
    }
}
