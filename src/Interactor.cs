/*
 * On action press, casts a ray from the player along transform.up on the Interactable layer and
 * starts interaction with the object it hits. On release it stops interaction with that same
 * stored object.
 */
using UnityEngine;

/// <summary>
/// In charge of sending the player's interaction cast to the nearest interactable object in range.
/// </summary>
public class Interactor : MonoBehaviour
{
    public float interactionRange;

    InteractableController currentInteractable;

    void Start ()
    {
        EventManager.Subscribe<InputActionPressedEvent>(this, ActionPressedHandler);
        EventManager.Subscribe<InputActionReleasedEvent>(this, ActionReleasedHandler);
    }

    void ActionPressedHandler(InputActionPressedEvent iape)
    {
        RaycastHit2D hit = Physics2D.Raycast(transform.position, transform.up, interactionRange, LayerMask.GetMask("Interactable"));
        // A miss clears the stored target, so the next release does nothing; a new press replaces
        // the target without stopping the old one.
        currentInteractable = hit ? hit.transform.gameObject.GetComponent<InteractableController>(): null;
        if (currentInteractable != null)
        {
            currentInteractable.StartInteraction(gameObject);
        }
    }

    void ActionReleasedHandler(InputActionReleasedEvent iare)
    {
        if (currentInteractable != null)
        {
            currentInteractable.StopInteraction(gameObject);
            currentInteractable = null;
        }
    }
}
