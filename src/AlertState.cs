/*
 * Defines two alert states, Spotted and NoSight, with no behavior of its own.
 */
using UnityEngine;

public enum AlertState
{
    Spotted,
    NoSight
}
