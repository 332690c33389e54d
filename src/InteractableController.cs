/*
 * Base class for interactive objects. StartInteraction and StopInteraction call the virtual hooks
 * only when the player has a PlayerFormSpecifier whose form is in allowedForms, which each
 * subclass must fill in its Awake.
 */
using System.Collections.Generic;
using UnityEngine;

public class InteractableController : MonoBehaviour
{
	protected List<PlayerForm> allowedForms;

	protected virtual void StartedInteraction(GameObject player) { }
	protected virtual void StoppedInteraction(GameObject player) { }

	public void StartInteraction(GameObject player)
	{
		PlayerFormSpecifier specifier = player.GetComponent<PlayerFormSpecifier>();
		if (specifier != null)
		{
			if (allowedForms.Contains(specifier.form))
			{
				StartedInteraction(player);
			}
		}
	}
	public void StopInteraction(GameObject player)
	{
		PlayerFormSpecifier specifier = player.GetComponent<PlayerFormSpecifier>();
		if (specifier != null)
		{
			if (allowedForms.Contains(specifier.form))
			{
				StoppedInteraction(player);
			}
		}
	}
}
