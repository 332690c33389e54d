/*
 * Drives the radio demon each frame in priority order: pause during dialogue, knockback when the
 * player was hurt, chase a recorded sighting, investigate the nearest reported radio, or else
 * return to its start and idle. Positive infinity marks "no target" for both sightings and radios.
 */
using UnityEngine;

public class RadioDemonAI : AICore
{
	public float slowWalkSpeed = 0.2f;
	public float radioListeningRange = 16.0f;
	public float radioWaitTime = 20;
	public float radioInvestigateDelay = 3;

	CryingController crying;

	float delayTimer;
	float radioTimer;
	Vector2 restingPoint;
	Vector2 nearestRadio;
	Animator animator;

	protected override void StartUp()
	{
		animator = transform.GetChild(0).GetComponent<Animator>();
		restingPoint = transform.position;
		nearestRadio = Vector2.positiveInfinity;

		EventManager.Subscribe<RadioEvent>(this, RadioEventHandler);

		crying = GetComponent<CryingController>();

		radioTimer = 0;
		delayTimer = 0;
	}

	void RadioEventHandler(RadioEvent e)
	{
		DebugLog("Radio event");
		float sqrDistanceToRadio = (((Vector2)transform.position) - e.pos).sqrMagnitude;
		// Only radios switching on that are nearer than the current target replace it; off events
		// carry positive infinity and are ignored here.
		if (sqrDistanceToRadio < (((Vector2)transform.position) - nearestRadio).sqrMagnitude && e.on)
		{
			// The squared distance is compared with radioListeningRange directly, so the default
			// of 16 accepts radios within 4 units.
			if (sqrDistanceToRadio < radioListeningRange)
			{
				DebugLog("Radio Nearby");
				nearestRadio = e.pos;
			}
		}
	}

	void Update()
	{
		if (inDialogue)
		{
			DebugLog("In Dialogue, Pausing");
			return;
		}

		if (playerHurt)
		{
			DebugLog("PlayerHurt");
			Knockback();
			return;
		}

		if (sight.personalLastSighting.x != Mathf.Infinity && sight.personalLastSighting.y != Mathf.Infinity)
		{
			animator.speed = 1;
			animator.Play("Crawling");
			DebugLog("Chasing");
			crying.StopCrying();
			Chasing();
		}

		else if (nearestRadio.x != Mathf.Infinity)
		{
			crying.StartIntrige();
			DebugLog("Investigating");
			Investigate();
		}
		else
		{
			crying.StartCrying();
			// A squared distance under 4 means within two units of the resting point.
			if ((((Vector2)transform.position) - restingPoint).sqrMagnitude < 4)
			{
				DebugLog("IDLE");
				animator.Play("idle");
				animator.speed = slowWalkSpeed;

			}
			else
			{
				DebugLog("crawling");
				animator.Play("Crawling");
				animator.speed = slowWalkSpeed;
			}

			nav.maxSpeed = patrolSpeed;
			if ((((Vector2)transform.position) - restingPoint).sqrMagnitude > 4)
			{
				DebugLog("Navigating to resting point");
				nav.destination = restingPoint;
			}
		}
	}

	void Investigate()
	{
		nav.maxSpeed = patrolSpeed;
		// delayTimer advances only while investigating, so the demon waits radioInvestigateDelay
		// seconds before moving toward the radio.
		delayTimer += Time.deltaTime;
		if (delayTimer < radioInvestigateDelay)
		{
			return;
		}
		if ((((Vector2)transform.position) - nearestRadio).sqrMagnitude > 4)
		{
			animator.Play("Crawling");
			animator.speed = slowWalkSpeed;
			DebugLog("Navigating to radio");
			nav.destination = nearestRadio;
			nav.SearchPath();
		}
		else
		{
			radioTimer += Time.deltaTime;
			animator.speed = slowWalkSpeed;
			animator.Play("idle");
			// After radioWaitTime seconds beside the radio, both timers reset and the target
			// clears, which returns the demon to its resting behavior.
			if (radioTimer > radioWaitTime)
			{
				radioTimer = 0;
				delayTimer = 0;
				nearestRadio = Vector2.positiveInfinity;
			}
		}
	}
}
