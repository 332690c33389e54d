/*
 * Event carrying two sanity rates, one for light and one for dark; SanityRatesController publishes
 * it with its configured values.
 */
using UnityEngine;

public class SetSanityRatesEvent : Event
{
    public SetSanityRatesEvent(float _lightRate, float _darkRate)
    {
        lightRate = _lightRate;
        darkRate = _darkRate;
    }

    public float lightRate { get; }
    public float darkRate { get; }

    public override string ToString()
    {
        return $"SetSanityRatesEvent(lightRate={lightRate}, darkRate={darkRate})";
    }
}
