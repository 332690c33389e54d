/*
 * Base for enemy AI that sits on one object with an AIPath and an AISight. Start fetches both,
 * subscribes to dialogue and health events and then calls the subclass's StartUp. The handlers
 * keep inDialogue and playerHurt current, and subclasses call Knockback or Chasing each frame to
 * steer nav. Positive infinity in personalLastSighting means "no sighting".
 */
using Pathfinding;
using UnityEngine;

public abstract class AICore : MonoBehaviour
{
    public bool DEBUG_LOG;
    public float patrolSpeed;
    public float chaseSpeed;
    public float knockbackTime;

    protected AIPath nav;
    protected AISight sight;
    protected bool inDialogue;
    protected bool playerHurt;

    private float knockbackTimer;

    protected void DebugLog(string message)
    {
        if (DEBUG_LOG)
        {
            Debug.Log("AICore: " + message);
        }
    }

    void Start()
    {
        nav = GetComponent<AIPath>();
        sight = GetComponent<AISight>();

        EventManager.Subscribe<DialogueEvent>(this, DialogueHandler);
        EventManager.Subscribe<DialogueFinishedEvent>(this, DialogueFinishedHandler);
        EventManager.Subscribe<DidHealthChangeEvent>(this, HealthChangeHandler);

        StartUp();
    }

    protected abstract void StartUp();

    void DialogueHandler(DialogueEvent de)
    {
        inDialogue = true;
        // Setting the destination to its own position halts the enemy during dialogue.
        nav.destination = transform.position;
    }

    void DialogueFinishedHandler(DialogueFinishedEvent dfe)
    {
        inDialogue = false;
    }

    void HealthChangeHandler(DidHealthChangeEvent dhce)
    {
        // Any loss of health counts, whatever caused it, as long as this enemy holds a sighting.
        if (dhce.change < 0 && sight.personalLastSighting.x != Mathf.Infinity)
        {
            DebugLog("Hurt the player, backing off");
            playerHurt = true;
            knockbackTimer = knockbackTime;
        }
    }

    protected void Knockback()
    {
        // For an enemy at (2, 0), the player at the origin and chaseSpeed 2.5, the target is (4.5,
        // 0). With knockbackTime 0.5, retreating lasts 25 frames of 0.02 s.
        Vector2 away = ((Vector2)transform.position - PlayerStatus.Position).normalized;
        nav.maxSpeed = chaseSpeed;
        nav.destination = (Vector2)transform.position + away * chaseSpeed;
        knockbackTimer -= Time.deltaTime;
        if (knockbackTimer <= 0)
        {
            playerHurt = false;
        }
    }

    protected void Chasing()
    {
        nav.maxSpeed = chaseSpeed;
        nav.destination = sight.personalLastSighting;
        // The enemy gives up within 0.5 units of the last sighting (squared, 0.25), but only once
        // the player is out of sight.
        if (!sight.playerInSight && ((Vector2)transform.position - sight.personalLastSighting).sqrMagnitude < 0.25f)
        {
            DebugLog("Lost the player");
            sight.personalLastSighting = Vector2.positiveInfinity;
        }
    }
}
