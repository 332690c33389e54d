/*
 * Test pickup that logs a message and always counts as collected.
 */
using UnityEngine;

public class DebugCollectable : Collectable
{
    protected override bool CollectAction()
    {
        Debug.Log("I was collected!");
        return true;
    }
}
