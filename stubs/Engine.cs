// Stand-in for Unity's player loop and coroutines, and the host's calls that Unity makes for a player: LoadScene runs
// a scene's building code and wakes its objects after it, Step runs one frame of 0.02 s in Unity's order of messages.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object waitingFor;
        internal double resumeAt;
        internal int frame;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForFixedUpdate
    {
    }

    public class WaitForEndOfFrame
    {
    }

    public static class Engine
    {
        public const float FrameTime = 0.02f;
        internal static double time;
        static int frame;
        static bool building;
        static string sceneToLoad;
        static readonly Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(System.Type, string), MethodInfo>();

        public static void AddScene(string name, System.Action build)
        {
            scenes[name] = build;
        }

        public static void LoadScene(string name)
        {
            foreach (GameObject gameObject in GameObject.all.Where(o => o.transform.parent == null).ToList())
            {
                Object.Destroy(gameObject);
            }
            Build(scenes[name]);
        }

        internal static void RequestScene(string name)
        {
            sceneToLoad = name;
        }

        static void Build(System.Action build)
        {
            building = true;
            try
            {
                build();
            }
            finally
            {
                building = false;
            }
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                Refresh(behaviour);
            }
        }

        public static void Step()
        {
            frame++;
            time += Time.deltaTime;
            List<MonoBehaviour> toStart;
            while ((toStart = Behaviours().Where(b => b.live && !b.started).ToList()).Count > 0)
            {
                foreach (MonoBehaviour behaviour in toStart.Where(b => b.live))
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            // Here FixedUpdate and physics run exactly once per Step, whereas Unity runs
            // FixedUpdate once for each fixed time step that has passed, which can be none or
            // several in one frame.
            SendToStarted("FixedUpdate");
            Physics2D.Simulate(FrameTime);
            Resume(c => c.waitingFor is WaitForFixedUpdate);
            SendToStarted("Update");
            Resume(c => c.waitingFor == null ? c.frame < frame : c.waitingFor is WaitForSeconds && time >= c.resumeAt - 1e-6);
            Resume(c => c.waitingFor is WaitForEndOfFrame);
            if (sceneToLoad != null)
            {
                string name = sceneToLoad;
                sceneToLoad = null;
                LoadScene(name);
            }
        }

        static List<MonoBehaviour> Behaviours() => GameObject.all.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static void SendToStarted(string message)
        {
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started))
            {
                if (behaviour.live)
                {
                    Send(behaviour, message);
                }
            }
        }

        internal static void Refresh(MonoBehaviour behaviour)
        {
            if (building || behaviour.destroyed)
            {
                return;
            }
            if (!behaviour.awoken && behaviour.gameObject.activeInHierarchy)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            bool live = behaviour.awoken && behaviour.enabled && behaviour.gameObject.activeInHierarchy && !behaviour.destroyed;
            if (live != behaviour.live)
            {
                behaviour.live = live;
                Send(behaviour, live ? "OnEnable" : "OnDisable");
            }
        }

        internal static void Send(MonoBehaviour behaviour, string message, object argument = null)
        {
            MethodInfo method = Find(behaviour.GetType(), message);
            if (method == null || behaviour.destroyed)
            {
                return;
            }
            try
            {
                method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(behaviour.GetType().Name + "." + message + ": " + e.InnerException);
            }
        }

        static MethodInfo Find(System.Type type, string message)
        {
            if (!methods.TryGetValue((type, message), out MethodInfo method))
            {
                for (System.Type t = type; method == null && t != null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length <= 1);
                }
                methods[(type, message)] = method;
            }
            return method;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            coroutines.RemoveAll(c => c.owner == (object)owner);
        }

        static void Resume(System.Func<Coroutine, bool> due)
        {
            foreach (Coroutine coroutine in coroutines.Where(due).ToList())
            {
                if (coroutines.Contains(coroutine))
                {
                    Advance(coroutine);
                }
            }
        }

        static void Advance(Coroutine coroutine)
        {
            bool more;
            try
            {
                more = coroutine.routine.MoveNext();
            }
            catch (System.Exception e)
            {
                Debug.LogError(coroutine.owner.GetType().Name + " coroutine: " + e);
                more = false;
            }
            if (!more)
            {
                coroutines.Remove(coroutine);
                return;
            }
            coroutine.waitingFor = coroutine.routine.Current;
            coroutine.frame = frame;
            if (coroutine.waitingFor is WaitForSeconds wait)
            {
                coroutine.resumeAt = time + wait.seconds;
            }
        }
    }
}
