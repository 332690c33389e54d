using UnityEngine;

/// <summary>
/// Instantiates hallucinations while the player is in the human sanity stage. The rate at which hallucinations 
/// occur is determined by the player's current sanity and will slowly lower to a minimum as the player's sanity decreases.
/// </summary>
public class HallucinationController : MonoBehaviour
{
	public GameObject[] monsters;
	public float sanityBaseThreshold;
	public float hallucinateMinTimer;
	public float hallucinateBaseTimer;
	public float maxXDistance;
	public float maxYDistance;

	float currHallucinateTimer;
	float timer;
	bool hallucinating;

	void Start()
	{
		currHallucinateTimer = hallucinateBaseTimer;
		timer = currHallucinateTimer;
	}

	void Update()
	{
		// Current sanity as a fraction of max; sanityBaseThreshold is on the same 0–1 scale.
		float currSanityRatio = (PlayerStatus.Sanity / PlayerStatus.MaxSanity);
		if (currSanityRatio < sanityBaseThreshold)
		{
			hallucinating = true;
			// Example: threshold 0.5, ratio 0.25, base timer 10 gives 5 s between spawns. At ratio
			// 0.1 it would be 2 s, and it never drops below hallucinateMinTimer.
			float baseTimeRatio = currSanityRatio / sanityBaseThreshold;
			currHallucinateTimer = Mathf.Max(hallucinateBaseTimer * baseTimeRatio, hallucinateMinTimer);
		}
		else
		{
			hallucinating = false;
		}
		if (hallucinating)
		{
			timer -= Time.deltaTime;
			// The timer keeps its leftover value while sanity is above the threshold, so the first
			// spawn after dropping below it may come early.
			if (timer < 0)
			{
				InitMonster(monsters[Random.Range(0, monsters.Length)]);
				timer = currHallucinateTimer;
			}
		}
	}

	void InitMonster(GameObject monster)
	{
		Vector2 pos = PlayerStatus.Position;
		// A uniform random point in a rectangle centred on the player, which can be very close to
		// the player.
		float randX = Random.Range(pos.x - maxXDistance, pos.x + maxXDistance);
		float randY = Random.Range(pos.y - maxYDistance, pos.y + maxYDistance);
		Vector2 spawnPos = new Vector2(randX, randY);

		GameObject hallucination = Instantiate(monster, spawnPos, Quaternion.identity, gameObject.transform);

		// Rotates the hallucination so its local +x axis points at the player.
		Vector2 normalizedDirection = (pos - spawnPos).normalized;
		float offsetRotation = Mathf.Atan2(normalizedDirection.y, normalizedDirection.x) * Mathf.Rad2Deg;
		hallucination.transform.rotation = Quaternion.AngleAxis(offsetRotation, Vector3.forward);
	}
}
