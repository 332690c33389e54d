/*
 * Keeps the key count in a single instance exposed statically. It saves the count to PlayerPrefs
 * at each checkpoint and restores it when a checkpoint is reloaded, using zero if nothing was
 * saved.
 */
using UnityEngine;

public class PlayerInventoryManager : SceneSave
{
    private static PlayerInventoryManager instance;

    public bool DEBUG_LOG = false;
    private int keys;
    public static int Keys { get => instance.keys; }

    public static void AddKey()
    {
        instance._AddKey();
    }

    public static void RemoveKey()
    {
        instance._RemoveKey();
    }

    private void DebugLog(string message)
    {
        if (DEBUG_LOG)
        {
            UnityEngine.Debug.Log("PlayerInventoryManager: " + message);
        }
    }

    protected override void OnCheckpoint(CheckpointReached cr)
    {
        // The stored key is the base class's playerPrefsKey with ".keys" appended.
        PlayerPrefs.SetInt(playerPrefsKey + ".keys", Keys);
    }
    protected override void OnCheckpointRestore(ReloadCheckpoint rc)
    {
        instance.keys = PlayerPrefs.GetInt(playerPrefsKey + ".keys", 0);
    }

    protected override void Awake()
    {
        // Base setup runs even for a duplicate before it is destroyed.
        base.Awake();

        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }

        instance = this;
    }

    private void _AddKey()
    {
        keys++;
        DebugLog("Added a key for a new total of " + keys);
    }

    private void _RemoveKey()
    {
        // At zero this does nothing, so the count never goes negative.
        if (keys == 0)
            return;

        keys--;
        DebugLog("Removed a key for a new total of " + keys);
    }
}
