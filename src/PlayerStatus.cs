/*
 * Static facade that reads position and form from PlayerFormManager, health and sanity from their
 * managers, light state from the sanity manager and keys from the inventory manager. Each read
 * goes through to the owning manager, so values are never cached here.
 */
using UnityEngine;

public class PlayerStatus : MonoBehaviour
{
    static PlayerStatus instance;

    public static Vector2 Position
    {
        get => PlayerFormManager.CurrentFormPosition;
    }

    public static PlayerForm CurrentForm
    {
        get => PlayerFormManager.CurrentForm;
    }

    public static float Health { get => PlayerHealthManager.Health; }
    public static float MaxHealth { get => PlayerHealthManager.MaxHealth; }
    public static float Sanity { get => PlayerSanityManager.Sanity; }
    public static float MaxSanity { get => PlayerSanityManager.MaxSanity; }
    public static bool InLight { get => PlayerSanityManager.InLight; }

    public static int Keys { get => PlayerInventoryManager.Keys; }

    /// <summary>
    /// A duplicate destroys its own game object, keeping the first instance.
    /// </summary>
    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }

        instance = this;
    }
}
