/*
 * Lists the player forms that triggers, managers and events refer to.
 */
using UnityEngine;

public enum PlayerForm
{
    Disabled,
    Human,
    EyeMonster,
    RadioDemon,
    Ghost
}
