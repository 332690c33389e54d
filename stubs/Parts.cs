// Stand-in for Unity's Animator, AudioSource, AudioClip, SpriteRenderer, Sprite, Light and PlayerPrefs, written
// from this project's calls: each holds what the scripts set, for the host to read; nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public readonly List<string> triggers = new List<string>();
        public string state;
        public float speed = 1;

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
        /// <summary>
        /// Triggers only pile up in this list and are never consumed, unlike Unity, where a trigger
        /// resets once a transition uses it.
        /// </summary>
        public void SetTrigger(string name) => triggers.Add(name);
        public void Play(string stateName) => state = stateName;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public int playCount;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            playCount++;
        }

        public void PlayOneShot(AudioClip clip) => playCount++;
        public void Stop() => isPlaying = false;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this static dictionary for the life of the process, unlike Unity,
        /// which saves them between runs.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetInt(string key, int value) => values[key] = value;
        public static float GetFloat(string key, float defaultValue) => values.TryGetValue(key, out object value) ? (float)value : defaultValue;
        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out object value) ? (int)value : defaultValue;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }
}
