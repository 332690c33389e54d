/*
 * Holds the player's health in a single scene instance exposed through static members. AddHealth
 * and RemoveHealth clamp health between zero and maxHealth and publish the signed change. The
 * first drop to zero switches to Human form, sets input to None and announces death. It then plays
 * the fade and scream and reloads the scene two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerHealthManager : MonoBehaviour
{
    private GameObject deathFadeObject;
    private UnityEngine.Playables.PlayableDirector deathFade;

    private GameObject deathScreamObject;
    private AudioSource deathScream;

    /// <summary>
    /// Guards the death sequence so further damage during the fade doesn't restart it.
    /// </summary>
    private bool death;

    private static PlayerHealthManager instance;
    /// <summary>
    /// These read the instance set in Awake; calling them before any instance exists throws.
    /// </summary>
    public static float Health { get => instance.currentHealth; }
    public static float MaxHealth { get => instance.maxHealth; }

    public static bool AddHealth(int value)
    {
        return instance._AddHealth(value);
    }

    public static void RemoveHealth(int value)
    {
        instance._RemoveHealth(value);
    }

    public bool DEBUG_LOG = false;

    public float maxHealth;
    private float currentHealth;

    private void Awake()
    {
        // A duplicate destroys its own game object, keeping the first instance.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }

        instance = this;
    }

    private void DebugLog(string message)
    {
        if (DEBUG_LOG)
        {
            UnityEngine.Debug.Log("PlayerHealthManager: " + message);
        }
    }

    private void Start()
    {
        death = false;
        // Until Start runs, currentHealth is zero.
        currentHealth = maxHealth;
    }

    private bool _AddHealth(int value)
    {
        // Returning false leaves the pickup unconsumed.
        if (currentHealth >= maxHealth)
        {
            DebugLog("Tried adding health, but we're already full");
            return false;
        }

        // Example: 80 of 100 plus 30 clamps to 100, so the published increase is 20.
        float newHealth = Mathf.Min(currentHealth + value, maxHealth);
        float healthIncrease = newHealth - currentHealth;
        DebugLog("Health increased from " + currentHealth + " to " + newHealth);
        currentHealth = newHealth;

        EventManager.Publish(new DidHealthChangeEvent(healthIncrease));
        return true;
    }

    private void _RemoveHealth(int value)
    {
        float newHealth = Mathf.Max(currentHealth - value, 0);
        // Negative on loss. Example: 10 health minus 25 clamps to 0, so the published change is
        // -10.
        float healthDecrease = newHealth - currentHealth;
        DebugLog("Health decreased from " + currentHealth + " to " + newHealth);
        currentHealth = newHealth;

        EventManager.Publish(new DidHealthChangeEvent(healthDecrease));
        if (currentHealth <= 0 && !death)
        {
            EventManager.Publish(new ChangeFormEvent(PlayerForm.Human));
            EventManager.Publish(new SetInputModeEvent(InputMode.None));
            EventManager.Publish(new DeathEvent());
            death = true;
            StartCoroutine(DelayReload());
        }
    }

    //Coroutine that reloads the scene, gives a delay for fade 
    IEnumerator DelayReload()
    {
        // Looked up by name at death time, so objects named DeathFade and DeathScream must exist
        // in the scene.
        deathFade = GameObject.Find("DeathFade").GetComponent<UnityEngine.Playables.PlayableDirector>();
        deathScream = GameObject.Find("DeathScream").GetComponent<AudioSource>();
        // Rewinding makes the fade play from its start each time.
        deathFade.time = 0;
        deathFade.Play();
        deathScream.Play();
        yield return new WaitForSeconds(2);
        SceneManager.LoadScene("PolishScene");
        death = false;
    }
}
