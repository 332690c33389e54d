/*
 * Lets a human-form player toggle the attached RadioState and plays the switch sound; RadioState
 * reacts on its next Update.
 */
using System.Collections.Generic;
using UnityEngine;

public class RadioInteractableController : InteractableController
{
	public AudioSource radioOnOff;
	RadioState radio;

	void Awake()
	{
		radio = GetComponent<RadioState>();
		allowedForms = new List<PlayerForm> { PlayerForm.Human };
	}

	protected override void StartedInteraction(GameObject player)
	{
		if (radio.on)
		{
			radio.on = false;
		}
		else
		{
			radio.on = true;
		}
		radioOnOff.Play();
	}

}
