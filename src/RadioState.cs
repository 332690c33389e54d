/*
 * Watches the on flag each frame and, once per change, fades the sound in or out, swaps the sprite
 * and publishes a RadioEvent. The event carries this position when the radio is on, or positive
 * infinity when it is off.
 */
using UnityEngine;

public class RadioState : SoundController
{
    public bool on;
    public Sprite OnSprite;
    public Sprite OffSprite;

    SpriteRenderer spriteRenderer;

    bool previousFrame;
    bool activated;

    void Awake()
    {
        activated = false;
        previousFrame = on;
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        if (previousFrame != on)
        {
            activated = false;
        }
        // A change made while a fade is running waits, because activated stays false until a
        // branch runs. activated also starts false, so the initial state is announced.
        if (on && !isFading && !activated)
        {
            StartCoroutine(FadeIn());
            activated = true;
            EventManager.Publish(new RadioEvent(transform.position, on));
            spriteRenderer.sprite = OnSprite;
        }
        else if (!on && !isFading && !activated)
        {
            StartCoroutine(FadeOut());
            activated = true;
            EventManager.Publish(new RadioEvent(Vector2.positiveInfinity, on));
            spriteRenderer.sprite = OffSprite;
        }
        previousFrame = on;
    }

}

public class RadioEvent
{
    public Vector2 pos;
    public bool on;
    public RadioEvent(Vector2 p, bool o)
    {
        this.pos = p;
        this.on = o;
    }
}
