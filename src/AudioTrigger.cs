/*
 * Plays its sound effect once when a Human or EyeMonster form enters the trigger, then deactivates
 * its own game object when that form leaves, so it fires only once.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioTrigger : TriggerController
{
    public AudioSource audioSource;
    public AudioClip sfx;

    void Awake()
    {
        allowedForms = new List<PlayerForm>()
        {
            PlayerForm.Human,
            PlayerForm.EyeMonster
        };
    }

    protected override void EnteredTrigger(GameObject player)
    {
        audioSource.PlayOneShot(sfx);
    }

    protected override void ExitedTrigger(GameObject player)
    {
        gameObject.SetActive(false);
    }
}
