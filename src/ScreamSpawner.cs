/*
 * On action press, blocks input, plays the optional screen shake and spawns the scream prefab at
 * this position.
 */
using UnityEngine;
using UnityEngine.Playables;

public class ScreamSpawner : MonoBehaviour
{
    public float screamTime;
    public GameObject screamPrefab;

    public PlayableDirector screenShake;

    void Start()
    {
        EventManager.Subscribe<InputActionPressedEvent>(this, PerformScream);
    }

    void PerformScream(InputActionPressedEvent iape)
    {
        EventManager.Publish(new SetInputModeEvent(InputMode.None));
        if (screenShake != null)
        {
            screenShake.Play();
        }

        // A negative rate of current sanity over screamTime, sent for both rates; sanity 50 and a
        // screamTime of 2 give -25.
        float rate = (-1 * PlayerStatus.Sanity) / screamTime;

        EventManager.Publish(new SetSanityRatesEvent(rate, rate));
        Instantiate(screamPrefab, transform.position, Quaternion.identity);
    }
}
