/*
 * Event carrying a guidance sprite and an optional delay, zero by default; ToString prints only
 * the delay.
 */
using UnityEngine;

public class ShowGuidanceEvent : Event
{
    public ShowGuidanceEvent(Sprite _guidanceImage, float _delay = 0.0f)
    {
        guidanceImage = _guidanceImage;
        delay = _delay;
    }

    public Sprite guidanceImage { get; }
    public float delay { get; }
    
    public override string ToString()
    {
        return $"ShowGuidanceEvent(delay={delay})";
    }
}
