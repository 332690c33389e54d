/*
 * Singleton that keeps one child GameObject per PlayerForm under formsParent, with at most one
 * active as the player's current form, or none when Disabled. Start indexes the children, unlocks
 * Human (or every form with UNLOCK_ALL) and switches to Human. ChangeFormHandler serves named and
 * directional switches. It copies position and rotation onto the new form and publishes
 * input-mode, forced-move and DidChangeFormEvent notifications. Checkpoint hooks save position and
 * non-Human unlocks to PlayerPrefs and restore them.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerFormManager : SceneSave
{
    private static PlayerFormManager instance;
    public bool DEBUG_LOG;
    public bool UNLOCK_ALL;
    public Transform formsParent;

    /// <summary>
    /// Start's first switch needs this default value to be Disabled: Human would return early, and
    /// any other form would reach currentFormTransform while it is still null.
    /// </summary>
    private PlayerForm currentForm;
    private Transform currentFormTransform;
    /// <summary>
    /// Unlock order is the cycle order for directional switches; Start adds Human first.
    /// </summary>
    private List<PlayerForm> unlockedForms = new List<PlayerForm>();
    /// <summary>
    /// Filled once in Start; a form whose child is missing or failed validation has no entry and
    /// cannot be unlocked.
    /// </summary>
    private Dictionary<PlayerForm, Transform> formTransforms = new Dictionary<PlayerForm, Transform>();

    public static PlayerForm CurrentForm
    {
        get
        {
            return instance.currentForm;
        }
    }

    public static Vector2 CurrentFormPosition
    {
        get
        {
            // While Disabled this still reads the last shown form's transform, which stays
            // assigned.
            return instance.currentFormTransform.position;
        }
    }

    protected override void Awake()
    {
        base.Awake();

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
            Debug.Log("PlayerFormManager: " + message);
        }
    }

    protected override void Start()
    {
        base.Start();

        EventManager.Subscribe<ChangeFormEvent>(this, ChangeFormHandler);
        EventManager.Subscribe<UnlockFormEvent>(this, UnlockFormHandler);

        // Each child needs a PlayerFormSpecifier with a unique, non-Disabled form; other children
        // are logged and skipped.
        for (int i = 0; i < formsParent.childCount; ++i)
        {
            GameObject formGameObject = formsParent.GetChild(i).gameObject;
            PlayerFormSpecifier formSpecifier = formGameObject.GetComponent<PlayerFormSpecifier>();
            if (formSpecifier == null)
            {
                Debug.LogError("PlayerFormManager: Form child named '" + formGameObject.name + "' doesn't have a FormController");
                continue;
            }
            if (formSpecifier.form == PlayerForm.Disabled || formTransforms.ContainsKey(formSpecifier.form))
            {
                Debug.LogError("PlayerFormManager: Form child named '" + formGameObject.name + "' has an invalid or duplicated form type");
                continue;
            }

            formTransforms[formSpecifier.form] = formGameObject.transform;
            // Every valid form starts hidden; ChangeFormHandler activates one at a time.
            formGameObject.SetActive(false);
        }
        
        unlockedForms.Add(PlayerForm.Human);
        if (UNLOCK_ALL)
        {
            // The extra forms follow Human in the dictionary's enumeration order.
            foreach (PlayerForm form in formTransforms.Keys)
            {
                if (form == PlayerForm.Human)
                {
                    continue;
                }

                unlockedForms.Add(form);
            }
        }
        
        // Goes through the normal handler so the first activation also publishes the input-mode
        // and form-change events.
        ChangeFormHandler(new ChangeFormEvent(PlayerForm.Human));
    }

    void ChangeFormHandler(ChangeFormEvent cfe)
    {
        // Directional requests skip this check; with two or more forms unlocked they always land
        // on a different form.
        if (cfe.specified && cfe.form == currentForm)
        {
            DebugLog("Triggered a specified form change to the current form");
            return;
        }
        // Disabled is accepted without being unlocked, since it never enters unlockedForms.
        if (cfe.specified && cfe.form != PlayerForm.Disabled && !unlockedForms.Contains(cfe.form))
        {
            DebugLog("Triggered a specified form change to a form that hasn't been unlocked");
            return;
        }
        // A count of 1 means only Human, so cycling would land on the current form.
        if (!cfe.specified && unlockedForms.Count == 1)
        {
            DebugLog("Triggered an unspecified form change when there are no other forms unlocked");
            return;
        }

        if (currentForm != PlayerForm.Disabled)
        {
            currentFormTransform.gameObject.SetActive(false);

            DebugLog("Disabled form " + currentForm);
        }
        // Recorded before currentForm changes: coming out of Disabled, including the first switch
        // in Start, the new form keeps its own placement.
        bool formHadBeenDisabled = currentForm == PlayerForm.Disabled;

        if (cfe.specified)
        {
            currentForm = cfe.form;
            // Switching to Disabled leaves every form hidden, keeps currentFormTransform on the
            // last shown form and leaves only the action input live.
            if (currentForm == PlayerForm.Disabled)
            {
                EventManager.Publish(new SetInputModeEvent(InputMode.OnlyAction));
                EventManager.Publish(new DidChangeFormEvent(currentForm));
                return;
            }
        }
        else
        {
            // Adding Count−1 modulo Count steps back one without going negative. With [Human, A,
            // B] and Human current (index 0), Left gives (0+2)%3 = 2, B, and Right gives (0+1)%3 =
            // 1, A. From Disabled, IndexOf returns −1, so Right gives Human and Left gives index
            // Count−2.
            int unlockDirection = cfe.direction == ChangeFormEvent.Direction.Left ? unlockedForms.Count - 1 : 1;
            currentForm = unlockedForms[(unlockedForms.IndexOf(currentForm) + unlockDirection) % unlockedForms.Count];
        }

        Transform previousFormTransform = currentFormTransform;
        currentFormTransform = formTransforms[currentForm];
        if (!formHadBeenDisabled)
        {
            currentFormTransform.position = previousFormTransform.position;
            currentFormTransform.rotation = previousFormTransform.rotation;
        }

        currentFormTransform.gameObject.SetActive(true);
        // Published after SetActive(true) because EventManager skips subscribers on inactive
        // objects, so the forced move reaches subscribers on the new form.
        EventManager.Publish(new SetInputModeEvent(InputMode.Normal));
        EventManager.Publish(new ForceInputMoveEvent());
        EventManager.Publish(new DidChangeFormEvent(currentForm));

        DebugLog("Enabled form " + currentForm);
    }

    void UnlockFormHandler(UnlockFormEvent ufe)
    {
        if (unlockedForms.Contains(ufe.form))
        {
            DebugLog("Unlocked the " + ufe.form + " form when it has already been unlocked");
            return;
        }
        if (!formTransforms.ContainsKey(ufe.form))
        {
            DebugLog("Tried unlocking the " + ufe.form + " form when no corresponding form exists");
            return;
        }

        // Appending puts newly unlocked forms last in the cycle, and the switch below makes the
        // new form current at once.
        unlockedForms.Add(ufe.form);
        DebugLog("Unlocked form " + ufe.form);

        ChangeFormHandler(new ChangeFormEvent(ufe.form));
    }

    protected override void OnCheckpoint(CheckpointReached cr)
    {
        // Saves the current form's position, or the last shown form's while Disabled.
        PlayerPrefs.SetFloat(playerPrefsKey + ".PlayerX", PlayerFormManager.CurrentFormPosition.x);
        PlayerPrefs.SetFloat(playerPrefsKey + ".PlayerY", PlayerFormManager.CurrentFormPosition.y);

        foreach (PlayerForm form in unlockedForms)
        {
            // Human is unlocked in Start and Disabled is never listed, so only other forms get a
            // saved flag.
            if (form != PlayerForm.Human && form != PlayerForm.Disabled)
            {
                PlayerPrefs.SetInt(playerPrefsKey + "." + form, 1);
            }
        }
    }

    protected override void OnCheckpointRestore(ReloadCheckpoint rc)
    {
        // Restoring only adds forms; anything unlocked since the checkpoint stays unlocked.
        foreach (PlayerForm form in System.Enum.GetValues(typeof(PlayerForm)))
        {
            if (form != PlayerForm.Human && form != PlayerForm.Disabled && PlayerPrefs.GetInt(playerPrefsKey + "." + form, 0) == 1
                && !unlockedForms.Contains(form))
            {
                unlockedForms.Add(form);
            }
        }

        // Missing keys default to the origin.
        float loadPlayerX = PlayerPrefs.GetFloat(playerPrefsKey + ".PlayerX", 0.0f);
        float loadPlayerY = PlayerPrefs.GetFloat(playerPrefsKey + ".PlayerY", 0.0f);
        // Only the current form's transform moves, with z set to 0.
        currentFormTransform.position = new Vector3(loadPlayerX, loadPlayerY, 0);
        EventManager.Publish(new SnapCameraEvent());
    }
}
