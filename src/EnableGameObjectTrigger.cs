using UnityEngine;

public class EnableGameObjectTrigger : TriggerController
{
    public GameObject toEnable;

    protected override void EnteredTrigger(GameObject player)
    {
        toEnable.SetActive(true);
        gameObject.SetActive(false);
    }
}
