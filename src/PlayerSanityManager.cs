/*
 * Tracks sanity in a single instance exposed statically. Each frame outside UI, sanity changes by
 * lightRate while any light is entered and by darkRate otherwise, clamped between zero and
 * maxSanity. Light entry and exit events adjust a counter, and UIActiveEvent pauses the change. At
 * zero sanity in any form other than Human or Disabled, it requests Human form and forces an input
 * move after the next fixed update.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class PlayerSanityManager : MonoBehaviour
{
    public static PlayerSanityManager instance;
    public static float Sanity { get => instance.currentSanity; }
    public static float MaxSanity { get => instance.maxSanity; }

    public bool DEBUG_LOG = false;

    public float maxSanity;

    private float currentSanity;

    private bool inUI;

    /// <summary>
    /// Counts lights entered but not yet exited, so overlapping lights keep the player lit until
    /// the last one is left.
    /// </summary>
    private int lightsUnder;

    /// <summary>
    /// Both rates start at zero, so sanity holds steady until a SetSanityRatesEvent arrives.
    /// </summary>
    private float lightRate;
    private float darkRate;

    public static bool InLight { get => instance.lightsUnder > 0; }

    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }

        instance = this;
    }

    private void DebugLog(string message)
    {
        if (DEBUG_LOG)
        {
            UnityEngine.Debug.Log("PlayerSanityManager: " + message);
        }
    }

    public void ResetSanity()
    {
        instance.currentSanity = maxSanity;
    }

    private void Start()
    {
        currentSanity = maxSanity;

        EventManager.Subscribe<EnteredLightEvent>(this, IncrementLights);
        EventManager.Subscribe<ExitedLightEvent>(this, DecrementLights);
        EventManager.Subscribe<SetSanityRatesEvent>(this, SetSanityRatesHandler);
        EventManager.Subscribe<UIActiveEvent>(this, UIActiveHandler);
    }

    private void UIActiveHandler(UIActiveEvent uiae)
    {
        inUI = uiae.active;
    }

    private void Update()
    {
        if (inUI)
            return;

        float sanityRate = lightsUnder > 0 ? lightRate : darkRate;
        // Example: darkRate -10 over a 0.02-second frame takes sanity from 50 to 49.8.
        currentSanity = Mathf.Clamp(currentSanity + sanityRate * Time.deltaTime, 0, maxSanity);
        // Checked every frame, so the request repeats until the form actually changes.
        if (currentSanity <= 0 && PlayerStatus.CurrentForm != PlayerForm.Human && PlayerStatus.CurrentForm != PlayerForm.Disabled)
        {
            DebugLog("Sanity is depleted, switching to human form");
            EventManager.Publish(new ChangeFormEvent(PlayerForm.Human));
            StartCoroutine(ForceMovementInABit());
        }
    }

    IEnumerator ForceMovementInABit()
    {
        yield return new WaitForFixedUpdate();
        EventManager.Publish(new ForceInputMoveEvent());
    }

    private void IncrementLights(EnteredLightEvent ele)
    {
        lightsUnder++;
        DebugLog("Player entered a light, is now under " + lightsUnder);
    }

    private void DecrementLights(ExitedLightEvent ele)
    {
        lightsUnder--;
        DebugLog("Player exited a light, is now under " + lightsUnder);
    }

    private void SetSanityRatesHandler(SetSanityRatesEvent ssre)
    {
        DebugLog("Setting sanity rates to light=" + ssre.lightRate + " and dark=" + ssre.darkRate);
        lightRate = ssre.lightRate;
        darkRate = ssre.darkRate;
    }
}
