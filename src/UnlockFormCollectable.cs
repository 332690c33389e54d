/*
 * A Human-only pickup that plays the transform cutscene, publishes an unlock for the chosen form
 * and a UI-active event that pauses sanity change, and is always consumed.
 */
using UnityEngine;

public class UnlockFormCollectable : Collectable
{
    public PlayerForm toUnlock;

    public GameObject transformCutscene;
    private UnityEngine.Playables.PlayableDirector cutscene;

    // Start is called before the first frame update
    void Start()
    {
        cutscene = transformCutscene.GetComponent<UnityEngine.Playables.PlayableDirector>();
    }
    
    protected override bool CollectAction()
    {
        cutscene.Play();
        Debug.Log("published");
        EventManager.Publish(new UnlockFormEvent(toUnlock));
        EventManager.Publish(new UIActiveEvent(true));
        return true;
    }
}
