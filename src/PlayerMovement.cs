/*
 * Drives a Rigidbody2D that always moves along its own up vector. Input sets a desired velocity,
 * and each physics step turns the body toward it by at most angularVelocity degrees. Speed then
 * eases toward maxSpeed, or toward zero with no input. Speed gain shrinks the further the body
 * still faces away from the target direction.
 */
using UnityEngine;
using Pathfinding;

public class PlayerMovement : MonoBehaviour
{
    /// <summary>
    /// angularVelocity is degrees per FixedUpdate, not per second; linearAcceleration is a Lerp
    /// fraction per step, which Lerp clamps to 0–1.
    /// </summary>
    public float maxSpeed;
    public float linearAcceleration;
    public float angularVelocity;
    private Rigidbody2D body;

    public Vector2 getDVel()
    {
        return desiredVelocity;
    }

    private void Awake()
    {
        body = GetComponent<Rigidbody2D>();
    }

    private Vector2 desiredVelocity = Vector2.zero;

    void Start()
    {
        // Restores normal time scale each time this component starts.
        Time.timeScale = 1.0f;

        EventManager.Subscribe<InputMoveEvent>(this, InputMoveHandler);
        EventManager.Subscribe<DidHealthChangeEvent>(this, HealthUpdate);
    }

    void HealthUpdate(DidHealthChangeEvent e)
    {
    }

    void FixedUpdate()
    {
        float facingPercentage = 1.0f;

        // Smoothly lerp to the desired angle first, otherwise snap
        if (desiredVelocity != Vector2.zero)
        {
            // Signed degrees from the desired direction to the current up, within −180 to 180.
            float angleBetween = Vector2.SignedAngle(desiredVelocity, transform.up);
            if (Mathf.Abs(angleBetween) <= angularVelocity)
            {
                // Straight down uses an explicit 180° z rotation instead of assigning
                // transform.up, keeping the turn about the z axis.
                if (desiredVelocity.normalized != Vector2.down)
                {
                    transform.up = desiredVelocity.normalized;
                } else {
                    transform.rotation = Quaternion.Euler(0f, 0f, 180f);
                }
            }
            else
            {
                // With the body 90° off target, facingPercentage is (180−90)/180 = 0.5, halving
                // acceleration; facing fully away gives 0.
                facingPercentage = (180f - Mathf.Abs(angleBetween)) / 180f;
                // Rotating desired by the angle less one step leaves the body that much closer: an
                // angle of 50 with angularVelocity 10 gives toRotate 40.
                float toRotate = angleBetween < 0 ? angleBetween + angularVelocity : angleBetween - angularVelocity;
                Vector2 rotated = (Quaternion.Euler(0f, 0f, toRotate) * desiredVelocity).normalized;
                if (rotated != Vector2.down)
                {
                    transform.up = rotated;
                } else {
                    transform.rotation = Quaternion.Euler(0f, 0f, 180f);
                }
            }
        }

        float velocityMagnitude = body.velocity.magnitude;

        if (desiredVelocity != Vector2.zero)
        {
            // With linearAcceleration 0.1 and the body facing the target, each step closes 10% of
            // the gap to maxSpeed.
            velocityMagnitude = Mathf.Lerp(velocityMagnitude, maxSpeed, linearAcceleration * facingPercentage);
        }
        else
        {
            velocityMagnitude = Mathf.Lerp(velocityMagnitude, 0f, linearAcceleration);
        }

        // Velocity always points along up, so only its magnitude carries over between steps.
        body.velocity = velocityMagnitude * transform.up;
    }

    void InputMoveHandler(InputMoveEvent ime)
    {
        // FixedUpdate reads only this vector's direction and whether it is zero, so a half-tilted
        // stick still accelerates toward full maxSpeed.
        desiredVelocity = maxSpeed * ime.axes;
    }
}
