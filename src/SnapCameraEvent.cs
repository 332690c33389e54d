/*
 * Dataless event PlayerFormManager publishes after moving the player to a restored checkpoint.
 */
using UnityEngine;

public class SnapCameraEvent : Event
{
    public override string ToString()
    {
        return $"SnapCameraEvent()";
    }
}
