/*
 * Dataless event; PlayerFormManager.OnCheckpointRestore takes one to reload saved progress.
 */
using UnityEngine;

public class ReloadCheckpoint : Event
{
    public override string ToString()
    {
        return $"ReloadCheckpoint()";
    }
}
