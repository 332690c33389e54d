/*
 * Fires the animator's Shake trigger each time a ScreenShakeEvent is published.
 */
using UnityEngine;

public class ScreenShaker : MonoBehaviour
{
	Animator anim;

	void Start()
	{
		anim = GetComponent<Animator>();
		EventManager.Subscribe<ScreenShakeEvent>(this, DoScreenShake);
	}

	void DoScreenShake(ScreenShakeEvent she)
	{
		anim.SetTrigger("Shake");
	}
}
