/*
 * Empty reset marker; unlike the others it does not derive from Event.
 */
using UnityEngine;

public class ResetEvent
{
}
