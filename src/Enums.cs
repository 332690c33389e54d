/*
 * Shared enums for input modes and item types, with no behavior.
 */
using UnityEngine;

public enum InputMode
{
    Normal,
    OnlyAction,
    UI,
    None
}

public enum Itemtype {
    Key,
    None
}
