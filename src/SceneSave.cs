/*
 * Base for components that save state at checkpoints and restore it on reload, keyed by the
 * GameObject's name; overrides of Awake or Start must call base.
 */
using UnityEngine;

public abstract class SceneSave : MonoBehaviour
{
    protected string playerPrefsKey;

    protected virtual void Awake()
    {
        playerPrefsKey = gameObject.name;
    }

    protected virtual void Start()
    {
        EventManager.Subscribe<CheckpointReached>(this, OnCheckpoint);
        EventManager.Subscribe<ReloadCheckpoint>(this, OnCheckpointRestore);
    }

    protected abstract void OnCheckpoint(CheckpointReached cr);
    protected abstract void OnCheckpointRestore(ReloadCheckpoint rc);
}
