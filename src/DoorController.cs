/*
 * Moves the player to a linked door behind a screen fade. A locked door costs one key when the
 * player has one and otherwise shows lockedDialogue. StartedInteraction starts UseDoorCoroutine,
 * which plays the fade and disables the player's CircleCollider2D. It then teleports the player,
 * snaps the camera and finally restores the collider. The started flag blocks a second transfer
 * through an unlocked door while one is running. DecisionResultHandler is a second unlock path,
 * driven by a yes/no decision event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;

/// <summary>
/// Handles locking/unlocking doors, and the opening/closing animation of moving across them. 
/// </summary>
public class DoorController : InteractableController
{
	public bool locked = false;
	public PlayerForm allowedForm = PlayerForm.Human;
	public Transform linkedDoor;

	public Dialogue lockedDialogue;
	public Dialogue unlockDialogue;

	Transform playerTransform;
	GameObject doorFadeObject;
	PlayableDirector doorFade;
	AudioSource openSfx;

	bool started;

	/// <summary>
	/// allowedForm is reduced to one entry: Human stays Human and any other value becomes
	/// RadioDemon.
	/// </summary>
	void Awake()
	{
		if (allowedForm == PlayerForm.Human)
		{
			allowedForms = new List<PlayerForm> { PlayerForm.Human };
		}
		else
		{
			allowedForms = new List<PlayerForm> { PlayerForm.RadioDemon };
		}
		openSfx = GetComponent<AudioSource>();
		doorFadeObject = GameObject.Find("DoorFade");
		doorFade = doorFadeObject.GetComponent<PlayableDirector>();
		started = false;
	}

	protected override void StartedInteraction(GameObject player)
	{
		playerTransform = player.transform;
		if (locked)
		{
			if (PlayerStatus.Keys > 0)
			{
				locked = false;
				PlayerInventoryManager.RemoveKey();
				StartCoroutine(UseDoorCoroutine());
			}
			else
			{
				EventManager.Publish(new DialogueEvent(lockedDialogue));
			}
		}
		else if (!started)
		{
			StartCoroutine(UseDoorCoroutine());
		}
	}

	void DialogueOver(DialogueFinishedEvent e)
	{
		EventManager.Unsubscribe<DialogueFinishedEvent>(this);
		StartCoroutine(DelayCoroutine());
	}

	IEnumerator DelayCoroutine()
	{
		yield return new WaitForEndOfFrame();
		EventManager.Publish(new DecisionRequestEvent());
		EventManager.Subscribe<DecisionResultEvent>(this, DecisionResultHandler);
	}

	IEnumerator UseDoorCoroutine()
	{
		doorFade.Play();
		started = true;
		playerTransform.gameObject.GetComponent<CircleCollider2D>().enabled = false;


		yield return new WaitForSeconds(0.1f);
		EventManager.Publish(new UIActiveEvent(true));
		yield return new WaitForSeconds(0.5f);
		// The player lands half a unit out from the linked door, on the side opposite its up
		// vector, and faces that way.
		Vector2 normalizedUp = -1 * linkedDoor.up;
		playerTransform.position = (Vector2)linkedDoor.position + (0.5f * normalizedUp);
		playerTransform.up = normalizedUp;
		EventManager.Publish(new SnapCameraEvent());
		yield return new WaitForSeconds(0.25f);
		openSfx.Play();
		yield return new WaitForSeconds(0.25f);
		// From the start of the fade the sequence takes 1.6 seconds: 0.1 before the UI event, 0.5
		// before the move, then 0.25, 0.25 and 0.5.
		yield return new WaitForSeconds(0.5f);

		EventManager.Publish(new UIActiveEvent(false));
		playerTransform.gameObject.GetComponent<CircleCollider2D>().enabled = true;
		started = false;
	}

	void DecisionResultHandler(DecisionResultEvent dre)
	{
		if (dre.decision)
		{
			locked = false;
			PlayerInventoryManager.RemoveKey();
			StartCoroutine(UseDoorCoroutine());
		}

		StartCoroutine(UnsubscribeCoroutine());
	}

	IEnumerator UnsubscribeCoroutine()
	{
		yield return new WaitForEndOfFrame();
		EventManager.Unsubscribe<DecisionResultEvent>(this);
	}
}
