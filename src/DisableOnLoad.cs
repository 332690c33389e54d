using UnityEngine;

/// <summary>
/// Used in certain instances when it is more efficient to simply disable a game
/// object instead of destroying them and recreating them back and forth, such
/// as with locked doors.
/// </summary>
public class DisableOnLoad : MonoBehaviour
{
	void Awake()
	{
		// Runs at load, so the object stays inactive until something else activates it.
		gameObject.SetActive(false);
	}

}
