/*
 * Dataless event; PlayerFormManager.OnCheckpoint takes one when saving player progress.
 */
using UnityEngine;

public class CheckpointReached : Event
{
    public override string ToString()
    {
        return $"CheckpointReached()";
    }
}
