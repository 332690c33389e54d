/*
 * Play tests build on this base. Each test object rebuilds the level with only the starting form
 * unlocked. It then drives the level by stepping the engine, sending input actions and placing the
 * player, and reads results from scene objects and the static player state.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Probe : MonoBehaviour
{
}

public abstract class Play
{
    protected Play()
    {
        Load(false);
    }

    protected static void Load(bool unlockAll)
    {
        Engine.AddScene("PolishScene", () => Level.Build(unlockAll));
        Engine.LoadScene("PolishScene");
        Engine.Step();
    }

    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    protected static Transform Player => Find(PlayerStatus.CurrentForm.ToString()).transform;
    protected static string Text(string name) => Get<Text>(name).text;

    /// <summary>
    /// Reads InputManager's private current mode by reflection.
    /// </summary>
    protected static InputMode Mode => (InputMode)typeof(InputManager).GetField("currentInputMode", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Get<InputManager>("InputManager"));

    protected static string GuidanceShown => Get<Animator>("Guidance").GetBool("Guidance") ? Get<Image>("GuidanceImage").sprite.name : null;

    protected static void Wait(float seconds)
    {
        // The 0.001 margin stops float drift in the summed frame times from adding one extra
        // frame.
        for (float waited = 0; waited < seconds - 0.001f; waited += Engine.FrameTime)
        {
            Engine.Step();
        }
    }

    protected static void Send(string action, object value = null)
    {
        Get<PlayerInput>("InputManager").Send(action, value);
        Engine.Step();
    }

    protected static void Place(float x, float y, float upX = 0, float upY = 1)
    {
        Player.position = new Vector2(x, y);
        Player.up = new Vector2(upX, upY);
        Player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        Engine.Step();
    }

    protected static List<T> Record<T>()
    {
        List<T> published = new List<T>();
        // The recorder's probe sits on its own new object, so recording lasts only as long as that
        // object does.
        EventManager.Subscribe<T>(new GameObject("Probe").AddComponent<Probe>(), published.Add);
        return published;
    }
}
