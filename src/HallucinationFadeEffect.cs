using UnityEngine;

/// <summary>
/// Fades the hallucinations created by the HallucinationController script in and out. The alpha grows with the
/// distance between the player and the hallucination, though this alpha is capped at a certain level. This
/// gives an effect where hallucinations become fainter as the player gets closer to them.
/// </summary>
public class HallucinationFadeEffect : MonoBehaviour
{
	public float activeDuration;
	public float maxAlpha;

	SpriteRenderer sprite;
	float timer;
	float currMaxAlpha;
	bool fadingIn = true;

	void Start()
	{
		// Any other hallucination within 1 unit causes this one to be removed. Destroy is deferred
		// to the end of the frame, so the rest of Start still runs.
		Collider2D overlap = Physics2D.OverlapCircle(transform.position, 1, LayerMask.GetMask("Hallucination"));

		if (overlap != null)
		{
			Destroy(gameObject);
		}

		sprite = GetComponentInChildren<SpriteRenderer>();
		timer = activeDuration;
		Color color = sprite.color;
		color.a = 0;
		sprite.color = color;
	}

	void Update()
	{
		if (fadingIn)
		{
			// The cap rises from 0 to maxAlpha/2 over the first half. Example: duration 4,
			// maxAlpha 0.8, timer 3 gives a cap of 0.2.
			currMaxAlpha = maxAlpha * ((activeDuration - timer) / activeDuration);
			// Alpha is distance/10, so at 5 units it is 0.5 before the cap. Closer hallucinations
			// are fainter.
			float alpha = Mathf.Clamp((Vector2.Distance(transform.position, PlayerStatus.Position) / 10), 0, currMaxAlpha);
			Color color = sprite.color;
			color.a = alpha;
			sprite.color = color;

			if (timer < activeDuration/2)
			{
				fadingIn = false;
			}
		}
		else
		{
			// The cap falls from maxAlpha/2 to 0, meeting the fade-in value at the midpoint.
			currMaxAlpha = maxAlpha * (timer / activeDuration);
			float alpha = Mathf.Clamp((Vector2.Distance(transform.position, PlayerStatus.Position) / 10), 0, currMaxAlpha);
			Color color = sprite.color;
			color.a = alpha;
			sprite.color = color;
		}
		

		timer -= Time.deltaTime;
		if (timer < 0)
		{
			Destroy(gameObject);
		}
	}
}
