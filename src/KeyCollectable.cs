/*
 * Adds one key, announces the pickup, and is always consumed.
 */
using UnityEngine;

public class KeyCollectable : Collectable
{
    protected override bool CollectAction()
    {
        PlayerInventoryManager.AddKey();
        EventManager.Publish(new KeyPickupEvent());
        return true;
    }
}

class KeyPickupEvent {}
