// Stand-in for Unity's packages that this project calls: Timeline's PlayableDirector, SceneManager, the
// post-processing volume with its Grain and Bloom, and the Input System's PlayerInput with Send Messages, which
// starts in its default map and sends an action only when the current map holds it.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Playables
{
    public class PlayableDirector : Behaviour
    {
        public double time;
        public int playCount;

        /// <summary>
        /// Play here only counts calls in playCount and never advances time, unlike Unity, whose
        /// director starts the timeline and moves its time forward each frame.
        /// </summary>
        public void Play() => playCount++;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);
    }
}

namespace UnityEngine.Rendering.PostProcessing
{
    public class FloatParameter
    {
        public float value;
    }

    public abstract class PostProcessEffectSettings
    {
    }

    public class Grain : PostProcessEffectSettings
    {
        public FloatParameter intensity = new FloatParameter();
    }

    public class Bloom : PostProcessEffectSettings
    {
        public FloatParameter intensity = new FloatParameter();
        public FloatParameter threshold = new FloatParameter();
    }

    public class PostProcessProfile
    {
        readonly List<PostProcessEffectSettings> settings = new List<PostProcessEffectSettings>();

        public T AddSettings<T>() where T : PostProcessEffectSettings, new()
        {
            T added = new T();
            settings.Add(added);
            return added;
        }

        public bool TryGetSettings<T>(out T found) where T : PostProcessEffectSettings
        {
            found = settings.OfType<T>().FirstOrDefault();
            return found != null;
        }
    }

    public class PostProcessVolume : Behaviour
    {
        public PostProcessProfile profile = new PostProcessProfile();
    }
}

namespace UnityEngine.InputSystem
{
    public class InputActionMap
    {
        public string name;
        public string[] actions;
    }

    public class InputActionAsset
    {
        public InputActionMap[] actionMaps;
    }

    public class InputValue
    {
        readonly object value;

        public InputValue(object value)
        {
            this.value = value;
        }

        public T Get<T>() => (T)value;
    }

    public class PlayerInput : Behaviour
    {
        public InputActionAsset actions;
        public string defaultActionMap;
        InputActionMap current;

        public InputActionMap currentActionMap => current ?? (current = actions.actionMaps.First(map => map.name == defaultActionMap));

        public void SwitchCurrentActionMap(string mapName) => current = actions.actionMaps.First(map => map.name == mapName);

        public void Send(string action, object value)
        {
            if (currentActionMap.actions.Contains(action))
            {
                gameObject.SendMessage("On" + action, new InputValue(value));
            }
        }
    }
}
