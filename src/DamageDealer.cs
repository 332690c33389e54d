/*
 * Damages a permitted form on entry and again on every stay callback. It passes damage, knockback
 * and this object's position to that form's DamageReceiver.
 */
using System.Collections.Generic;
using UnityEngine;

public class DamageDealer : TriggerController
{
    public int damage;
    public float knockback;

    public List<PlayerForm> canDamage;

    void Awake()
    {
        // An empty canDamage list falls back to Human only; otherwise the inspector list itself
        // becomes allowedForms.
        if(canDamage.Count == 0)
        {
            allowedForms = new List<PlayerForm>()
        {
            PlayerForm.Human
        };
        }
        else
        {
            allowedForms = canDamage;
        }

    }

    protected override void EnteredTrigger(GameObject player)
    {
        TryDealingDamage(player);
    }

    protected override void StayedInTrigger(GameObject player)
    {
        TryDealingDamage(player);
    }

    void TryDealingDamage(GameObject player)
    {
        DamageReceiver receiver = player.GetComponent<DamageReceiver>();
        // Forms without a DamageReceiver are skipped.
        if(receiver)
        {
            receiver.TryDamage(damage, knockback, transform.position);
        }
    }
}
