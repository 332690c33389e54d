using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Handles the destruction of objects when they are hit by the player's scream pulse. This gets called by the ScreamPulseController
/// script when the pulse hits an object with this script attached. Gives the back and forth animation shake before destruction 
/// occurs to give it a more interesting visual effect. 
/// </summary>
public class DestructableController : MonoBehaviour
{
	Animator anim;
	BoxCollider2D coll;

	void Awake()
	{
		anim = GetComponent<Animator>();
		coll = GetComponent<BoxCollider2D>();
	}

	public void DestroyObject()
	{
		StartCoroutine(DisableInTime());
	}

	/// <summary>
	/// The 0.12 s wait matches the delay before the scream pulse plays its destroy sound.
	/// </summary>
	IEnumerator DisableInTime()
	{
		yield return new WaitForSeconds(0.12f);
		if (anim != null)
		{
			if (coll != null)
			{
				// The collider is off during the shake so the pulse cannot retrigger it. It is
				// turned back on after deactivation so a reactivated object can be hit again.
				coll.enabled = false;
			}
			anim.SetTrigger("Destroy");
			yield return new WaitForSeconds(0.5f);
			gameObject.SetActive(false);
			if (coll != null)
			{
				coll.enabled = true;
			}
		}
		else
		{
			// With no animator there is no shake, so the object is deactivated at once.
			gameObject.SetActive(false);
		}
	}
}
