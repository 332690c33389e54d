/*
 * Singleton that fades a UI Image overlay between clear and opaque black. Both fades are
 * coroutines a caller must start, and each ends once the color matches its target exactly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FadeManager : MonoBehaviour
{
    private static FadeManager instance;
    public static FadeManager Instance { get { return instance; } }
    public Image flasher;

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

    public IEnumerator FadeToBlack()
    {
        // Always starts from transparent, whatever the overlay currently shows.
        float alpha = 0.0f;
        while (flasher.color != Color.black)
        {
            // Alpha rises by three fixed timesteps per physics step: at 0.02 s that is 0.06,
            // reaching 1 after 17 steps, about a third of a second.
            alpha += Time.fixedDeltaTime * 3f;
            if (alpha > 1.0f)
            {
                alpha = 1.0f;
            }

            flasher.color = new Color(0, 0, 0, alpha);

            yield return new WaitForFixedUpdate();
        }
    }

    public IEnumerator FadeBackIn()
    {
        float alpha = 1.0f;
        while (flasher.color != Color.clear)
        {
            alpha -= Time.fixedDeltaTime * 3f;
            if (alpha < 0.0f)
            {
                alpha = 0.0f;
            }

            flasher.color = new Color(0, 0, 0, alpha);

            yield return new WaitForFixedUpdate();
        }
    }
}
