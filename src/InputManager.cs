/*
 * Singleton that turns PlayerInput messages into EventManager events, filtering each by the
 * current InputMode. Start subscribes to mode, forced-move, UI and reset events and reads the
 * first mode from the active action map's name. A mode switch goes through a coroutine that waits
 * for the end of the frame. It then publishes a zero move when leaving Normal, or the last stored
 * axes when entering Normal. lastAxes is updated on every move input, even outside Normal, so the
 * held direction can be replayed later.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;

public class InputManager : MonoBehaviour
{
    private static InputManager instance;
    public bool DEBUG_LOG;

    private PlayerInput playerInput;
    private Vector2 lastAxes = Vector2.zero;

    private InputMode currentInputMode;
    /// <summary>
    /// Mode saved when UI becomes active and requested again when it closes; holds the enum's
    /// default value before any UI activation.
    /// </summary>
    private InputMode beforeUIInputMode;

    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }
    }

    private void DebugLog(string message)
    {
        if (DEBUG_LOG)
        {
            Debug.Log("InputManager: " + message);
        }
    }

    private void Start()
    {
        playerInput = GetComponent<PlayerInput>();

        EventManager.Subscribe<SetInputModeEvent>(this, SetInputModeHandler);
        EventManager.Subscribe<ForceInputMoveEvent>(this, ForceInputMoveHandler);
        EventManager.Subscribe<UIActiveEvent>(this, UIModeChanger);
        EventManager.Subscribe<ResetEvent>(this, ResetInputHandler);

        // Enum.Parse throws if the action map's name is not an InputMode member, so map names and
        // enum members must match exactly.
        currentInputMode = (InputMode)System.Enum.Parse(typeof(InputMode), playerInput.currentActionMap.name);
        DebugLog("Starting input mode is: " + currentInputMode);
    }

    private void SetInputModeHandler(SetInputModeEvent sime)
    {
        if (currentInputMode == sime.mode)
        {
            return;
        }
        
        // currentInputMode only changes after the coroutine's end-of-frame wait, so inputs for the
        // rest of this frame still use the old mode, and a second request in the same frame also
        // passes the check above.
        StartCoroutine(SetInputModeCoroutine(sime.mode));
    }

    IEnumerator SetInputModeCoroutine(InputMode newMode)
    {
        // Wait the end of frame to avoid publishing the Sane input mode immediately in some scenarios
        yield return new WaitForEndOfFrame();

        // If we're transitioning away from normal without the ability to resume when we transition back, we need to stop player movement
        if (currentInputMode == InputMode.Normal)
        {
            EventManager.Publish(new InputMoveEvent(Vector2.zero));
        }
        else if (newMode == InputMode.Normal)
        {
            // Entering Normal from another mode replays the axes recorded while move events were
            // blocked, such as a stick held during UI.
            EventManager.Publish(new InputMoveEvent(lastAxes)); // While paused you will not get any in movement events
        }

        currentInputMode = newMode;
    }

    void ResetInputHandler(ResetEvent e)
    {
        playerInput.SwitchCurrentActionMap("RESET"); // So no other input interferes

        // The map returns to Normal whatever mode was active before the reset, while
        // currentInputMode is left unchanged.
        StartCoroutine(DelayReset());
    }

    IEnumerator DelayReset()
    {
        yield return new WaitForEndOfFrame(); // No other scripts get their resets this frame
        playerInput.SwitchCurrentActionMap("Normal"); // Affectively disable the reset scripts
    }

    private void ForceInputMoveHandler(ForceInputMoveEvent fime)
    {
        DebugLog("Forced input of " + lastAxes.ToString("F4"));
        // There is no mode check here; PlayerFormManager publishes this right after requesting
        // Normal, before that mode takes effect, so the held direction reaches the new form at
        // once.
        EventManager.Publish(new InputMoveEvent(lastAxes));
    }

    private void UIModeChanger(UIActiveEvent uiae)
    {
        if (uiae.active)
        {
            // Saves whatever mode is current, which is UI itself if this arrives again after the
            // UI mode has taken effect.
            beforeUIInputMode = currentInputMode;
            EventManager.Publish(new SetInputModeEvent(InputMode.UI));
        }
        else
        {
            EventManager.Publish(new SetInputModeEvent(beforeUIInputMode));
        }
    }

    private void OnMove(InputValue value)
    {
        // Stored before the mode check so the latest axes are known when Normal resumes or a
        // forced move is requested.
        lastAxes = value.Get<Vector2>();
        if (currentInputMode != InputMode.Normal)
        {
            return;
        }

        DebugLog("Moving with axes " + lastAxes.ToString("F4"));
        EventManager.Publish(new InputMoveEvent(lastAxes));
    }

    private void OnChangeFormLeft(InputValue value)
    {
        if (currentInputMode != InputMode.Normal)
        {
            return;
        }

        // Only values above zero publish, so a zero value, such as a release, changes nothing.
        if (value.Get<float>() > 0f)
        {
            DebugLog("Change form left");
            EventManager.Publish(new ChangeFormEvent(ChangeFormEvent.Direction.Left));
        }
    }

    private void OnChangeFormRight(InputValue value)
    {
        if (currentInputMode != InputMode.Normal)
        {
            return;
        }

        if (value.Get<float>() > 0f)
        {
            DebugLog("Change form right");
            EventManager.Publish(new ChangeFormEvent(ChangeFormEvent.Direction.Right));
        }
    }

    private void OnAction(InputValue value)
    {
        // The action stays live in OnlyAction mode, which PlayerFormManager requests for the
        // Disabled form.
        if (currentInputMode != InputMode.Normal && currentInputMode != InputMode.OnlyAction)
        {
            return;
        }
        
        // Any value not above zero publishes a release event.
        if (value.Get<float>() > 0f)
        {
            DebugLog("Action pressed");
            EventManager.Publish(new InputActionPressedEvent());
        }
        else
        {
            DebugLog("Action released");
            EventManager.Publish(new InputActionReleasedEvent());
        }
    }

    private void OnNavigate(InputValue value)
    {
        if (currentInputMode != InputMode.UI)
        {
            return;
        }

        Vector2 dir = value.Get<Vector2>();
        DebugLog("Navigating in UI with axes " + dir.ToString());
        EventManager.Publish(new InputUINavigateEvent(dir));
    }

    private void OnProceed()
    {
        if (currentInputMode != InputMode.UI)
        {
            return;
        }

        DebugLog("Proceeding in UI");
        EventManager.Publish(new InputUIProceedEvent());
    }

    private void OnSkipCutscene()
    {
        if (currentInputMode != InputMode.UI)
        {
            return;
        }

        DebugLog("Skipping Cutscene");
        EventManager.Publish(new SkipCutsceneEvent());
    }
}
