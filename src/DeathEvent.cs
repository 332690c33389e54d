/*
 * Dataless event; EventManager routes it to subscribers by its type alone.
 */
using UnityEngine;

public class DeathEvent : Event
{
    public override string ToString()
    {
        return $"DeathEvent()";
    }
}
