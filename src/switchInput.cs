/*
 * When the player-tagged collider enters, switches to Human form. It sets input to None after one
 * end-of-frame wait and to UI after two more, then deactivates itself so it fires once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class switchInput : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            StartCoroutine(DelaySwitch());
        }
    }
    IEnumerator DelaySwitch()
    {
        EventManager.Publish(new ChangeFormEvent(PlayerForm.Human));
        yield return new WaitForEndOfFrame();
        EventManager.Publish(new SetInputModeEvent(InputMode.None));
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        EventManager.Publish(new SetInputModeEvent(InputMode.UI));
        gameObject.SetActive(false);
    }

}
