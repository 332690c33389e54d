/*
 * Runs a yes/no prompt. A DecisionRequestEvent shows both labels, highlights Yes, opens the panel
 * and subscribes to UI navigate and proceed input. Vertical navigation toggles the highlight.
 * Proceed closes the panel, then after the next fixed update unsubscribes both input handlers,
 * publishes the chosen result and hides the labels.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DecisionController : MonoBehaviour
{

    private Animator decisionAnimator;
    public Animator yesButton;
    public Animator noButton;
    public GameObject yesText;
    public GameObject noText;

    /// <summary>
    /// True means Yes is highlighted; this value becomes the published result.
    /// </summary>
    private bool selected;
    // Start is called before the first frame update
    void Start()
    {
        decisionAnimator = GetComponent<Animator>();
        EventManager.Subscribe<DecisionRequestEvent>(this, StartDecision);
        yesText.SetActive(false);
        noText.SetActive(false);
    }

    private void Reset(ReloadCheckpoint e)
    {
        yesText.SetActive(false);
        noText.SetActive(false);
        StartCoroutine(Wait());
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(.2f);
        yesText.SetActive(true);
        noText.SetActive(true);
    }

    void StartDecision(DecisionRequestEvent dre)
    {
        yesText.SetActive(true);
        noText.SetActive(true);
        yesButton.SetBool("Selected", true);
        noButton.SetBool("Selected", false);
        selected = true;
        decisionAnimator.SetBool("isOpen", true);
        EventManager.Subscribe<InputUINavigateEvent>(this, NavigateHandler);
        EventManager.Subscribe<InputUIProceedEvent>(this, SelectHandler);
    }

    void NavigateHandler(InputUINavigateEvent iuine)
    {
        // Horizontal-only input is ignored; any vertical input flips between the two options.
        if (iuine.direction.y != 0)
        {
            selected = !selected;
            yesButton.SetBool("Selected", selected);
            noButton.SetBool("Selected", !selected);
        }
    }

    void SelectHandler(InputUIProceedEvent iuipe)
    {
        decisionAnimator.SetBool("isOpen", false);
        // The current choice is passed by value, so the coroutine publishes what was selected at
        // the moment of proceeding.
        StartCoroutine(CleanupCoroutine(selected));
    }

    IEnumerator CleanupCoroutine(bool result)
    {
        // Until this wait ends, both input handlers stay subscribed and can still receive navigate
        // or proceed input.
        yield return new WaitForFixedUpdate();
        EventManager.Unsubscribe<InputUINavigateEvent>(this);
        EventManager.Unsubscribe<InputUIProceedEvent>(this);
        EventManager.Publish(new DecisionResultEvent(result));
        yesText.SetActive(false);
        noText.SetActive(false);
    }
}
