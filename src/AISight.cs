/*
 * Each frame decides whether the player is visible: within range, inside half the view angle
 * either side of transform.up, and with no Obstacle-layer collider in between. A sighting records
 * the player's position, which stays after sight is lost.
 */
using UnityEngine;

public class AISight : MonoBehaviour
{
    public float range;
    public float fieldOfViewAngle;

    public Vector2 personalLastSighting = Vector2.positiveInfinity;
    public bool playerInSight;

    void Update()
    {
        playerInSight = false;
        if (PlayerStatus.CurrentForm == PlayerForm.Disabled)
        {
            return;
        }

        Vector2 toPlayer = PlayerStatus.Position - (Vector2)transform.position;
        if (toPlayer.magnitude > range || Vector2.Angle(transform.up, toPlayer) > fieldOfViewAngle / 2)
        {
            return;
        }
        if (Physics2D.Raycast(transform.position, toPlayer, toPlayer.magnitude, LayerMask.GetMask("Obstacle")))
        {
            return;
        }

        playerInSight = true;
        personalLastSighting = PlayerStatus.Position;
    }
}
