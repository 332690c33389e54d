using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Handles the animations of the human player's sprite relative to their current state, such as
/// playing an idle animation or the walking animation, and flashing red when damaged by the radio demon enemy.
/// </summary>
public class HumanSpriteController : MonoBehaviour
{
    public float damageTime;
    Animator anim;
    SpriteRenderer rend;
    
    void Awake()
    {
        anim = GetComponent<Animator>();
        rend = GetComponent<SpriteRenderer>();
    }

    void Start ()
    {
        EventManager.Subscribe<DidHealthChangeEvent>(this, HealthChangeHandler);
        EventManager.Subscribe<InputMoveEvent>(this, InputMoveHandler);
    }

    /// <summary>
    /// Clears the red tint so the sprite cannot stay red if it is disabled mid-flash.
    /// </summary>
    void OnDisable()
    {
        rend.color = Color.white;
        StopAllCoroutines();
    }

    void HealthChangeHandler(DidHealthChangeEvent dhce)
    {
        // Only health decreases flash; healing or no change does not.
        if (dhce.change < 0)
        {
            StartCoroutine(FlashSpriteRed());
        }
    }

    void InputMoveHandler(InputMoveEvent ime)
    {
        // Idle only when the input axes are exactly zero.
        anim.SetBool("Idle", ime.axes == Vector2.zero);
    }

    IEnumerator FlashSpriteRed()
    {
        rend.color = new Color(1, 0.5f, 0.5f);
        yield return new WaitForSeconds(damageTime);
        rend.color = Color.white;
    }
}
