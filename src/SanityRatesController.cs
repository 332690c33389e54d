/*
 * Publishes this object's light and dark sanity rates each time it is enabled, after waiting until
 * the end of that frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SanityRatesController : MonoBehaviour
{
    public float lightRate;
    public float darkRate;

    void OnEnable()
    {
        StartCoroutine(SetSanityRates());
    }

    IEnumerator SetSanityRates()
    {
        yield return new WaitForEndOfFrame();
        EventManager.Publish(new SetSanityRatesEvent(lightRate, darkRate));
    }
}
