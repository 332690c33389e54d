using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Handles the animation and state changes involved in hiding inside of or under a hiding spot, such as a closet or bed.
/// 
/// For the scope of the game, these are treated as functionally the same. However, this script allows for the separate animators
/// to be flexible to allow for the support of different animations for the two in the future.
/// </summary>
public class HidingSpotController : InteractableController
{
	Animator anim;
	AudioSource sfx;

	void Awake()
	{
		allowedForms = new List<PlayerForm> { PlayerForm.Human };
		anim = GetComponent<Animator>();
		sfx = GetComponent<AudioSource>();
	}

	/// <summary>
	/// While hidden, the player form is Disabled, only the action input works, and both sanity
	/// rates are set to zero.
	/// </summary>
	protected override void StartedInteraction(GameObject player)
	{
		EventManager.Publish(new ChangeFormEvent(PlayerForm.Disabled));
		EventManager.Publish(new SetInputModeEvent(InputMode.OnlyAction));
		EventManager.Publish(new SetSanityRatesEvent(0, 0));
		// The next action press leaves the hiding spot.
		EventManager.Subscribe<InputActionPressedEvent>(this, LeaveChest);
		Animate();
	}

	void LeaveChest(InputActionPressedEvent iape)
	{
		EventManager.Publish(new SetInputModeEvent(InputMode.Normal));
		EventManager.Publish(new ChangeFormEvent(PlayerForm.Human));
		// Deferred to the end of the frame because LeaveChest is running inside this event's own
		// dispatch.
		StartCoroutine(UnsubscribeCoroutine());
		Animate();
	}

	IEnumerator UnsubscribeCoroutine()
	{
		yield return new WaitForEndOfFrame();
		EventManager.Unsubscribe<InputActionPressedEvent>(this);
	}

	/// <summary>
	/// The same trigger plays both entering and leaving. Animator and audio are optional.
	/// </summary>
	void Animate()
	{
		if (anim != null)
		{
			anim.SetTrigger("Trigger");
		}
		if (sfx != null)
		{
			sfx.Play();
		}
	}
}
