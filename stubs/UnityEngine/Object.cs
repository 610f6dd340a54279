// Stand-in for Unity's UnityEngine: objects, components and the transform tree, written for this
// project so that the game's scripts run without the engine. It is not Unity's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static void Destroy(Object obj) { PlayerLoop.Destroy(obj); }
        /// <summary>
        /// Casts to GameObject, so passing a component throws here; Unity clones that component's
        /// GameObject and returns the copied component.
        /// </summary>
        public static Object Instantiate(Object original) { return PlayerLoop.Instantiate((GameObject)original); }
        public override string ToString() { return name; }

        internal static string F(float v) { return v.ToString("0.###", CultureInfo.InvariantCulture); }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        public string tag = "Untagged";
        public Transform transform { get; }

        /// <summary>Like Unity, typeof(RectTransform) among the types gives the object a RectTransform.</summary>
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            PlayerLoop.objects.Add(this);
            foreach (Type t in types.Where(t => t != typeof(RectTransform))) AddComponent(t);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            PlayerLoop.Added(c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return transform.Tree().SelectMany(t => t.gameObject.components.OfType<T>()).ToArray(); }

        public static GameObject FindWithTag(string tag)
        {
            // An undefined tag just gives null in this stub, unlike Unity, which throws.
            return PlayerLoop.objects.FirstOrDefault(g => g.tag == tag && !g.destroyed);
        }

        /// <summary>The object's state in one line: its pose and what each component shows.</summary>
        public string StateLine()
        {
            return string.Join(" | ", components.Select(c => c.State).Where(s => s != null));
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        internal virtual string State { get { return null; } }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain flag here: setting it sends no OnEnable or OnDisable, which Unity's enabled
        /// does.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) { PlayerLoop.Invoke(this, methodName, time); }
        public bool IsInvoking(string methodName) { return PlayerLoop.IsInvoking(this, methodName); }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public Transform FindChild(string name) { return children.FirstOrDefault(c => c.name == name); }

        /// <summary>
        /// worldPositionStays is ignored and localPosition never changes; Unity, given true,
        /// adjusts the local values to keep the world position.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        /// <summary>This transform and all below it, depth-first.</summary>
        internal IEnumerable<Transform> Tree()
        {
            return new[] { this }.Concat(children.ToList().SelectMany(c => c.Tree()));
        }

        internal override string State { get { return "pos " + localPosition + " scale " + localScale; } }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is dropped, so AddComponent never adds it, while Unity adds a required
        /// component that is missing.
        /// </summary>
        public RequireComponent(Type requiredComponent) { }
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
