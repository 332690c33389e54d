/*
 * Each frame eases grain and bloom intensity toward targets that grow as sanity falls, from zero
 * at full sanity to maxGrain and maxBloom at none.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

/// <summary>
/// This script is responsible for changing the visual effects on the screen to scale with the player's sanity.
/// </summary>
public class PostprocessManager : MonoBehaviour
{

    public PostProcessVolume volume;

    public float speed = 0.5f;
    public float maxBloom = 30;
    public float maxGrain = 1;

    float sanity;

    Grain grain;
    Bloom bloom;

    void Start()
    {
        volume.profile.TryGetSettings(out grain);
        volume.profile.TryGetSettings(out bloom);
        grain.intensity.value = 0;
        bloom.threshold.value = 1.15f;
        bloom.intensity.value = 0;
    }

    void Update()
    {
        sanity = PlayerSanityManager.Sanity/PlayerSanityManager.MaxSanity;

        // At a sanity ratio of 0.25 the defaults give targets of 0.75 grain and 22.5 bloom. The
        // lerp factor is speed times frame time, so the effects approach these targets gradually.
        float grainValue = maxGrain - (maxGrain * sanity);
        grain.intensity.value = Mathf.Lerp(grain.intensity.value, grainValue, speed * Time.deltaTime);

        float bloomValue = maxBloom - (maxBloom * sanity);
        bloom.intensity.value = Mathf.Lerp(bloom.intensity.value, bloomValue, speed * Time.deltaTime);
    }
}
