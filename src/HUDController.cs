/*
 * Refreshes the HUD each physics step. The sanity slider follows the current ratio directly, and
 * the key counter updates only when the count changes. The health slider eases toward a target
 * ratio that changes only on health events.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDController : MonoBehaviour
{
    public Slider healthSlider;
    private float health = 1;

    public Slider sanitySlider;
    private float sanity = 1;

    public GameObject keyContainer;
    public Text keyText;

    int keys;

    // Start is called before the first frame update
    void Start()
    {
        EventManager.Subscribe<DidHealthChangeEvent>(this, HealthChangeHandler);
    }

    void FixedUpdate()
    {
        sanity = PlayerStatus.Sanity / PlayerStatus.MaxSanity;
        sanitySlider.value = sanity;

        if (PlayerStatus.Keys != keys)
        {
            keys = PlayerStatus.Keys;
            keyText.text = "x" + keys;
            // The key display is hidden when the count is zero.
            keyContainer.SetActive(keys != 0);
        }

        if (healthSlider.value != health)
        {
            // Moves at most 0.02 per step, so a change from 1 to 0.5 takes 25 steps.
            healthSlider.value = Mathf.MoveTowards(healthSlider.value, health, .02f);
        }
    }

    void HealthChangeHandler(DidHealthChangeEvent dhce)
    {
        health = PlayerStatus.Health / PlayerStatus.MaxHealth;
    }
}
