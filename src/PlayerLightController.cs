/*
 * Fades the player's light down when the form becomes Disabled and back up for any other form,
 * changing intensity once per physics step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Handles turning on and off the player's light when switching to the radio demon form and back to the human form.
/// </summary>
public class PlayerLightController : MonoBehaviour
{
    float maxIntensity;
    public float lightChangeRate;

    bool lightEnabled = true;
    Light playerLight;

	void Awake()
	{
        playerLight = GetComponent<Light>();
        // The intensity set on the Light at load is the ceiling that EnableLight returns to.
        maxIntensity = playerLight.intensity;
    }

	void Start()
	{
		EventManager.Subscribe<DidChangeFormEvent>(this, ChangedFormHandler);
	}

    void ChangedFormHandler (DidChangeFormEvent dcfe)
	{
        bool newState = dcfe.form != PlayerForm.Disabled;
        if (lightEnabled != newState)
        {
            // Cancels a fade still running in the other direction, so the two never fight over
            // intensity.
            StopAllCoroutines();
            lightEnabled = newState;
            if (lightEnabled)
            {
                StartCoroutine(EnableLight());
            }
            else
            {
                StartCoroutine(DisableLight());
            }
        }
    }

    IEnumerator EnableLight()
    {
        while (playerLight.intensity < maxIntensity)
        {
            // Clamped to maxIntensity; with a ceiling of 2 and a rate of 0.5 the light rises in
            // four steps.
            playerLight.intensity = Mathf.Min(playerLight.intensity + lightChangeRate, maxIntensity);
            yield return new WaitForFixedUpdate();
        }
    }

    IEnumerator DisableLight()
    {
        while (playerLight.intensity > 0)
        {
            playerLight.intensity = Mathf.Max(playerLight.intensity - lightChangeRate, 0);
            yield return new WaitForFixedUpdate();
        }
    }
}
