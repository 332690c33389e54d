/*
 * Fades this object's AudioSource in or out by coroutine, with isFading true while a fade runs.
 * The volume moves by maxVolume × deltaTime / fadeTime per frame: with both set to 1 and 0.02 s
 * frames, that is 0.02 per frame over 50 frames. FadeIn starts from the current volume, and
 * FadeOut stops the source at 0.
 */
using System.Collections;
using UnityEngine;

public class SoundController : MonoBehaviour
{
    public float fadeTime = 1;
    public float maxVolume = 1;

    protected bool isFading;

    protected IEnumerator FadeIn()
    {
        AudioSource source = GetComponent<AudioSource>();
        isFading = true;
        source.Play();
        while (source.volume < maxVolume)
        {
            source.volume = Mathf.MoveTowards(source.volume, maxVolume, maxVolume * Time.deltaTime / fadeTime);
            yield return null;
        }
        isFading = false;
    }

    protected IEnumerator FadeOut()
    {
        AudioSource source = GetComponent<AudioSource>();
        isFading = true;
        while (source.volume > 0)
        {
            source.volume = Mathf.MoveTowards(source.volume, 0, maxVolume * Time.deltaTime / fadeTime);
            yield return null;
        }
        source.Stop();
        isFading = false;
    }
}
