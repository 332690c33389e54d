using UnityEngine;

/// <summary>
/// Loaded to the player, this script handles which form the player is currently in so the script knows what effects and abilities
/// to provide the player with depending on whether they are playing as human or radio demon.
/// </summary>
public class PlayerFormSpecifier : MonoBehaviour
{
    /// <summary>
    /// Read by InteractableController to decide which interactables accept this player.
    /// </summary>
    public PlayerForm form;
}
