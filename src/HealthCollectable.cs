/*
 * Heals by healAmount, and stays in place when health is already full.
 */
using UnityEngine;

public class HealthCollectable : Collectable
{
    public int healAmount;

    protected override bool CollectAction()
    {
        return PlayerHealthManager.AddHealth(healAmount);
    }
}
