/*
 * Applies contact damage to the player, then starts an invulnerability window and, when knockback
 * is nonzero, a knockback run once per physics step that disables PlayerMovement and blocks input
 * until it ends. A DeathEvent sets a flag that keeps input blocked and freezes the body after
 * knockback instead of giving control back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs on the player and will handle the player receiving damage after contacting a monster. Takes care of knocking the player
/// back as well as deciding if the player is able to be damaged or not.
/// </summary>
public class DamageReceiver : MonoBehaviour
{
    public float invulnerableTime;
    bool invulnerable;

    public float knockbackDeceleration;

    Rigidbody2D body;
    PlayerMovement movement;

    bool dead;

    void Awake()
    {
        body = GetComponent<Rigidbody2D>();
        movement = GetComponent<PlayerMovement>();
    }

	void Start()
	{
		EventManager.Subscribe<DeathEvent>(this, DeathHandler);
	}

	void DeathHandler (DeathEvent de)
	{
		dead = true;
	}

	/// <summary>
	/// Disabling cancels both coroutines mid-run, so this restores what they would have restored at
	/// their end.
	/// </summary>
	void OnDisable()
    {
        StopAllCoroutines();
        invulnerable = false;
        movement.enabled = true;
		if (!dead)
		{
			EventManager.Publish(new SetInputModeEvent(InputMode.Normal));
		}
    }

    public void TryDamage(int damage, float knockback, Vector2 sourcePos)
    {
        // Hits during the window are dropped entirely, with no health loss and no knockback.
        if (invulnerable)
        {
            return;
        }
        PlayerHealthManager.RemoveHealth(damage);
        StartCoroutine(InvulnerableCoroutine());
        if (knockback != 0)
        {
            StartCoroutine(KnockbackCoroutine(knockback, sourcePos));
        }
    }

    IEnumerator InvulnerableCoroutine()
    {
        invulnerable = true;
        yield return new WaitForSeconds(invulnerableTime);
        invulnerable = false;
    }

    IEnumerator KnockbackCoroutine(float knockback, Vector2 sourcePos)
    {
        EventManager.Publish(new SetInputModeEvent(InputMode.None));
        movement.enabled = false;
        Vector2 direction = ((Vector2)transform.position - sourcePos).normalized;
        // Speed falls by knockbackDeceleration each physics step; knockback 10 with deceleration 2
        // moves at 10, 8, 6, 4, 2, then stops. A deceleration of zero or less never ends the loop.
        while (knockback > 0)
        {
            body.velocity = knockback * direction;
            knockback -= knockbackDeceleration;
            yield return new WaitForFixedUpdate();
        }
        body.velocity = Vector2.zero;
		movement.enabled = true;
		if (dead)
		{
			body.constraints = RigidbodyConstraints2D.FreezeAll;
		}
		else
		{
			EventManager.Publish(new SetInputModeEvent(InputMode.Normal));
		}
    }
}
