// Stand-in for Unity's player loop, scene loading, time and input, written for this project. The
// host (the example program or a test) registers a scene builder, loads it and runs frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Tuple<float, MonoBehaviour, string>> invokes = new List<Tuple<float, MonoBehaviour, string>>();
        static readonly List<GameObject> destroyQueue = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
        static List<GameObject> hovered = new List<GameObject>();
        static bool loading;
        internal static string pendingScene, activeScene;

        /// <summary>Registers the code that builds a scene, as the editor would hold it.</summary>
        public static void Register(string sceneName, Action build) { scenes[sceneName] = build; }

        /// <summary>Runs frames for the given seconds (at least one frame).</summary>
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / Time.deltaTime));
            for (int i = 0; i < frames; i++) Frame();
        }

        public static void Frame()
        {
            Time.time += Time.deltaTime;
            foreach (Component c in Live()) Begin(c);
            Pointer();
            // FixedUpdate runs exactly once per frame, before Update; Unity runs it zero or more
            // times per frame on its own fixed timestep.
            foreach (Component c in Live()) Step(c, "FixedUpdate");
            foreach (Component c in Live()) Step(c, "Update");
            Release();
            foreach (var call in invokes.Where(i => i.Item1 <= Time.time + 0.0001f).ToList())
            {
                invokes.Remove(call);
                if (!call.Item2.gameObject.destroyed) Send(call.Item2, call.Item3);
            }
            foreach (UI.Graphic g in Live().OfType<UI.Graphic>()) g.Fade(Time.deltaTime);
            foreach (GameObject g in destroyQueue.ToList())
            {
                foreach (Transform t in g.transform.Tree()) { t.gameObject.destroyed = true; objects.Remove(t.gameObject); }
                g.transform.SetParent(null);
            }
            destroyQueue.Clear();
            Input.EndFrame();
            if (pendingScene != null) Load();
        }

        static List<Component> Live() { return objects.SelectMany(g => g.components).ToList(); }

        static void Load()
        {
            activeScene = pendingScene;
            pendingScene = null;
            objects.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            hovered.Clear();
            Input.pointerTarget = null;
            loading = true;
            scenes[activeScene]();
            loading = false;
            foreach (Component c in Live()) Awake(c);
        }

        internal static void Added(Component c) { if (!loading) Awake(c); }

        static void Awake(Component c)
        {
            if (c.awoken) return;
            c.awoken = true;
            Send(c, "Awake");
        }

        static void Begin(Component c)
        {
            if (c.started || c.gameObject.destroyed) return;
            c.started = true;
            Send(c, "Start");
        }

        static void Step(Component c, string method)
        {
            if (c is Behaviour b && !b.enabled) return;
            Begin(c);
            Send(c, method);
        }

        /// <summary>Calls a script's method by name, private ones too; an exception is logged and the loop goes on.</summary>
        internal static void Send(Component c, string method)
        {
            if (!(c is MonoBehaviour)) return;
            var key = Tuple.Create(c.GetType(), method);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = c.GetType(); m == null && t != null; t = t.BaseType)
                    m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[key] = m;
            }
            if (m != null) Guard(() => m.Invoke(c, null));
        }

        internal static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                Debug.Log((e is TargetInvocationException && e.InnerException != null ? e.InnerException : e).ToString());
            }
        }

        /// <summary>Mouse messages to the pointed object and its ancestors that hold an enabled BoxCollider2D.</summary>
        static void Pointer()
        {
            var now = new List<GameObject>();
            for (Transform t = Input.pointerTarget?.transform; t != null; t = t.parent)
            {
                var box = t.GetComponent<BoxCollider2D>();
                if (box != null && box.enabled) now.Add(t.gameObject);
            }
            foreach (GameObject g in hovered.Except(now)) SendAll(g, "OnMouseExit");
            foreach (GameObject g in now)
            {
                if (!hovered.Contains(g)) SendAll(g, "OnMouseEnter");
                SendAll(g, "OnMouseOver");
            }
            hovered = now;
        }

        /// <summary>The click reaches the Button under the pointer after the scripts' updates, as a
        /// release of the mouse button would.</summary>
        static void Release()
        {
            var button = Input.GetMouseButtonDown(0) ? Input.pointerTarget?.transform.GetComponentInParent<UI.Button>() : null;
            if (button != null && button.enabled && button.interactable) Guard(() => button.onClick.Invoke());
        }

        static void SendAll(GameObject g, string method)
        {
            foreach (Component c in g.components.ToList()) Send(c, method);
        }

        internal static void Invoke(MonoBehaviour target, string method, float delay)
        {
            invokes.Add(Tuple.Create(Time.time + delay, target, method));
        }

        internal static bool IsInvoking(MonoBehaviour target, string method)
        {
            return invokes.Any(i => i.Item2 == target && i.Item3 == method);
        }

        internal static void Destroy(Object obj)
        {
            // A component is removed at once in this stub, while Unity delays destroying it until
            // after the current Update loop.
            if (obj is GameObject g) destroyQueue.Add(g);
            else if (obj is Component c) c.gameObject.components.Remove(c);
        }

        /// <summary>Copies the tree with its components. References to objects inside the tree point
        /// at the copies; the copy is awoken at once and started before its next update.</summary>
        internal static GameObject Instantiate(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(original, map);
            copy.name = original.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
            {
                for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    bool engineType = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Private fields of script types are skipped even with [SerializeField],
                        // which Unity's Instantiate copies.
                        if (!engineType && !f.IsPublic) continue;
                        object value = f.GetValue(pair.Key);
                        if (value is Object o && map.ContainsKey(o)) value = map[o];
                        else if (value is UnityEventBase e) value = e.Copy(map);
                        // Other values are shared by reference, so a copied list or array is the
                        // same instance; Unity deserializes such fields into new ones.
                        f.SetValue(pair.Value, value);
                    }
                }
            }
            foreach (Component c in copy.GetComponentsInChildren<Component>()) Awake(c);
            return copy;
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.tag = source.tag;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            if (source.transform is RectTransform r)
            {
                ((RectTransform)copy.transform).sizeDelta = r.sizeDelta;
                ((RectTransform)copy.transform).pivot = r.pivot;
            }
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(n);
                map[c] = n;
            }
            for (int i = 0; i < source.transform.childCount; i++)
                CloneTree(source.transform.GetChild(i).gameObject, map).transform.SetParent(copy.transform);
            return copy;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 seconds, unlike Unity, whose deltaTime follows each frame's real duration.
        /// </summary>
        public static float deltaTime { get; } = 0.02f;
        public static float time { get; internal set; }
    }

    /// <summary>
    /// Only four keys, numbered from 0; Unity's KeyCode has many more, with Return at 13 and Escape
    /// at 27.
    /// </summary>
    public enum KeyCode { None, Return, Escape, LeftControl }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static bool mouseDown;

        /// <summary>Where the host has put the pointer; null when it is over nothing.</summary>
        public static GameObject pointerTarget;

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        /// <summary>
        /// Only button 0 can be down here; Unity also reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }

        /// <summary>The host's side: a click in the next frame, and keys pressed and released.</summary>
        public static void Click() { mouseDown = true; }
        public static void PressKey(KeyCode key) { if (held.Add(key)) down.Add(key); }
        public static void ReleaseKey(KeyCode key) { held.Remove(key); }

        internal static void EndFrame()
        {
            mouseDown = false;
            down.Clear();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    using System.Linq;

    public struct Scene
    {
        public string name { get; internal set; }
        public GameObject[] GetRootGameObjects() { return PlayerLoop.objects.Where(g => g.transform.parent == null).ToArray(); }
    }

    public static class SceneManager
    {
        /// <summary>The scene is built again at the end of the frame.</summary>
        public static void LoadScene(string sceneName) { PlayerLoop.pendingScene = sceneName; }
        public static Scene GetActiveScene() { return new Scene { name = PlayerLoop.activeScene }; }
    }
}
