/*
 * Shows the movement guidance half a second after dialogue 4 finishes. When the player-tagged
 * collider leaves, it hides the guidance after 0.2 seconds and deactivates itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoveGuidanceTrigger : MonoBehaviour
{
    public Sprite movingGuidance;
    // Start is called before the first frame update
    void Start()
    {
        EventManager.Subscribe<DialogueFinishedEvent>(this, ShowGuidance);   
    }

    void ShowGuidance(DialogueFinishedEvent dfe){
        // Other finished dialogues are ignored.
        if(dfe.id == 4){
            EventManager.Publish(new ShowGuidanceEvent(movingGuidance, 0.5f));
        }
    }

    void OnTriggerExit2D(Collider2D collision){
        if(collision.CompareTag("Player")){
            StartCoroutine(HideAfterTime());
        }
    }
    IEnumerator HideAfterTime(){
        yield return new WaitForSeconds(.2f);
        EventManager.Publish(new HideGuidanceEvent());
        gameObject.SetActive(false);
    }
}
