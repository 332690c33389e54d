/*
 * Displays guidance sprites in response to show and hide events. A show request clears the
 * animator's Guidance flag, then after the requested delay swaps in the sprite, plays the sound
 * and sets the flag. A hide request only clears the flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GuidanceController : MonoBehaviour
{
    public Image guidanceImage;

    private Animator anim;
    private AudioSource guidanceSFX;
    void Awake()
    {
        anim = GetComponent<Animator>();
        guidanceSFX = GetComponent<AudioSource>();
    }

    // Start is called before the first frame update
    void Start()
    {
        EventManager.Subscribe<ShowGuidanceEvent>(this, ShowGuidanceHandler);
        EventManager.Subscribe<HideGuidanceEvent>(this, HideGuidanceHandler);
    }

    void ShowGuidanceHandler(ShowGuidanceEvent sge)
    {
        anim.SetBool("Guidance", false);
        StartCoroutine(ShowGuidanceCoroutine(sge.guidanceImage, sge.delay));
    }

    IEnumerator ShowGuidanceCoroutine(Sprite newImage, float delay)
    {
        // Earlier coroutines are not stopped, so a hide during this wait is undone when the delay
        // ends.
        yield return new WaitForSeconds(delay);
        guidanceImage.sprite = newImage;
        guidanceSFX.Play();
        anim.SetBool("Guidance", true);
    }


    void HideGuidanceHandler(HideGuidanceEvent hge)
    {
        anim.SetBool("Guidance", false);
    }
}
