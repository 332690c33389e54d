/*
 * Dataless event; EventManager delivers it to subscribers keyed on its type.
 */
using UnityEngine;

public class ScreenShakeEvent : Event
{
    public override string ToString()
    {
        return "ScreenShakeEvent()";
    }
}
