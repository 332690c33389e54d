using UnityEngine;

/// <summary>
/// Helper script used to smooth camera movement.
/// </summary>
public class LerpFollow : MonoBehaviour
{
	public Transform toFollow;
	public float lerpRatio;

	Vector3 offset;

	void Start()
	{
		// The offset taken at start is kept for the object's lifetime.
		offset = this.transform.position - toFollow.position;
	}

	void FixedUpdate()
	{
		// Closes lerpRatio of the remaining gap each physics step: 1 snaps, 0 never moves.
		this.transform.position = Vector3.Lerp(this.transform.position, toFollow.position + offset, lerpRatio);
	}
}
