/*
 * Event naming a form to unlock; PlayerFormManager adds it, then switches to it.
 */
using UnityEngine;

public class UnlockFormEvent : Event
{
    public UnlockFormEvent(PlayerForm _form)
    {
        form = _form;
    }

    public PlayerForm form { get; }

    public override string ToString()
    {
        return $"UnlockFormEvent(form={form})";
    }
}
