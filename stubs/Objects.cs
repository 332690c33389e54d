// Stand-in for Unity's Object, GameObject, Component, Behaviour, MonoBehaviour and Transform, written from this
// project's calls: a destroyed object compares equal to null, as in Unity.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name { get => objectName; set => objectName = value; }

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && !this;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Instantiate copies every instance field of each component by reflection, private and
        /// non-serialized fields included, whereas Unity copies only serialized fields.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent = null)
        {
            Dictionary<object, object> copies = new Dictionary<object, object>();
            GameObject copy = GameObject.Copy(original, copies);
            foreach (KeyValuePair<object, object> pair in copies.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                for (System.Type type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    if (type == typeof(MonoBehaviour))
                    {
                        continue;
                    }
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(pair.Key);
                        field.SetValue(pair.Value, value != null && copies.TryGetValue(value, out object mapped) ? mapped : value);
                    }
                }
            }
            copy.transform.SetParent(parent);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            // The root copy is always activated here, while Unity gives the clone the same active
            // state as the original.
            copy.SetActive(true);
            return copy;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.all.Where(o => o.activeInHierarchy).SelectMany(o => new Object[] { o }.Concat(o.components)).OfType<T>().ToArray();
        }

        /// <summary>
        /// Destroy takes effect at once here: the subtree is deactivated, unparented and marked, so
        /// it compares equal to null straight away. Unity instead defers destruction until the end
        /// of the current frame.
        /// </summary>
        public static void Destroy(GameObject gameObject)
        {
            if (!gameObject)
            {
                return;
            }
            gameObject.SetActive(false);
            gameObject.transform.SetParent(null);
            gameObject.MarkDestroyed();
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            Attach(new Transform());
        }

        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public Transform transform => (Transform)components[0];

        public static GameObject Find(string name) => all.FirstOrDefault(o => o.activeInHierarchy && o.name == name);

        public T AddComponent<T>() where T : Component, new()
        {
            T component = Attach(new T());
            if (component is MonoBehaviour behaviour)
            {
                Engine.Refresh(behaviour);
            }
            return component;
        }

        T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>()
        {
            T own = GetComponent<T>();
            if (own != null || !activeInHierarchy)
            {
                return own;
            }
            return transform.children.Select(child => child.gameObject.GetComponentInChildren<T>()).FirstOrDefault(found => found != null);
        }

        public bool CompareTag(string otherTag) => tag == otherTag;

        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Send(behaviour, methodName, value);
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value || destroyed)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            if (wasActive != activeInHierarchy)
            {
                Propagate();
            }
        }

        void Propagate()
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                if (!activeInHierarchy)
                {
                    Engine.StopCoroutines(behaviour);
                }
                Engine.Refresh(behaviour);
            }
            foreach (Transform child in transform.children.ToList())
            {
                if (child.gameObject.activeSelf)
                {
                    child.gameObject.Propagate();
                }
            }
        }

        internal IEnumerable<GameObject> Subtree() => new[] { this }.Concat(transform.children.SelectMany(child => child.gameObject.Subtree()));

        internal void MarkDestroyed()
        {
            foreach (GameObject gameObject in Subtree().ToList())
            {
                gameObject.destroyed = true;
                gameObject.components.ForEach(component => component.destroyed = true);
                all.Remove(gameObject);
            }
        }

        internal static GameObject Copy(GameObject original, Dictionary<object, object> copies)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, activeSelf = false };
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (Component component in original.components.Skip(1))
            {
                copies[component] = copy.Attach((Component)System.Activator.CreateInstance(component.GetType()));
            }
            foreach (Transform child in original.transform.children)
            {
                GameObject childCopy = Copy(child.gameObject, copies);
                childCopy.transform.SetParent(copy.transform);
                childCopy.transform.localPosition = child.localPosition;
                childCopy.transform.localRotation = child.localRotation;
                childCopy.activeSelf = child.gameObject.activeSelf;
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                isEnabled = value;
                if (this is MonoBehaviour behaviour)
                {
                    Engine.Refresh(behaviour);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal bool live;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopAllCoroutines() => Engine.StopCoroutines(this);
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPosition;
        internal Quaternion localRotation = Quaternion.identity;

        public Transform parent { get; private set; }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 up
        {
            get => rotation * Vector3.up;
            // Only a rotation about z is built from the value's x and y, so its z is ignored,
            // whereas Unity's setter turns the transform toward the full 3D direction.
            set => rotation = Quaternion.Euler(0, 0, Mathf.Atan2(-value.x, value.y) * Mathf.Rad2Deg);
        }

        public void SetParent(Transform newParent)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
            position = worldPosition;
            rotation = worldRotation;
        }
    }
}
