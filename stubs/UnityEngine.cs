// Stand-in for the Unity engine (UnityEngine), which can't be had here. It holds only the members
// that the game's scripts call, plus EngineHost for the host's part (example/ and tests/): it runs
// frames the way Unity does and empties the scene. Nothing is drawn. Positions add up along the
// parents; rotation and scale don't carry to the children.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public override string ToString() => $"({x:0.##}, {y:0.##})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public class Object
    {
        internal bool destroyed;

        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        /// <summary>Copies a GameObject with its components and children; references inside the
        /// copy that pointed into the original point into the copy.</summary>
        public static Object Instantiate(Object original)
        {
            var map = new Dictionary<Object, Object>();
            // The argument is cast to GameObject, so passing a component throws
            // InvalidCastException; Unity's Instantiate also takes a component and returns the
            // matching component of the copied object.
            GameObject copy = Clone((GameObject)original, null, map);
            foreach (Object clone in map.Values)
                for (Type t = clone.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(clone) is Object o && map.TryGetValue(o, out Object inCopy))
                            f.SetValue(clone, inCopy);
            return copy;
        }

        static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name + (parent == null ? "(Clone)" : ""), null);
            map[source] = go;
            go.activeSelf = source.activeSelf;
            foreach (Component c in source.components)
            {
                var clone = (Component)c.MemberwiseClone();
                clone.gameObject = go;
                // Copies get Awake on the next RunFrame; Unity calls Awake on an active copy
                // inside Instantiate itself.
                if (clone is MonoBehaviour mb) mb.awoken = mb.started = false;
                if (clone is Transform tr)
                {
                    tr.children = new List<Transform>();
                    tr.parent = parent;
                    parent?.children.Add(tr);
                    go.transform = tr;
                }
                go.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform.children)
                Clone(child.gameObject, go.transform, map);
            return go;
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal List<Component> components = new List<Component>();

        public string name;
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; internal set; }
        public GameObject gameObject => this;

        /// <summary>A new object in the scene. A component type that is a Transform, such as
        /// RectTransform, becomes the object's transform.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            scene.Add(this);
            // With null components the object gets no Transform, so transform stays null; in Unity
            // every GameObject has one.
            if (components == null) return;
            Type transformType = Array.Find(components, t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
            transform = (Transform)Add(transformType);
            foreach (Type t in components)
                if (t != transformType) Add(t);
        }

        internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only the flag changes; Unity would also call OnEnable or OnDisable on the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        Component Add(Type t)
        {
            var c = (Component)Activator.CreateInstance(t);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)Add(typeof(T));

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components)
                if (c is T found) return found;
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        public Transform parent { get; internal set; }
        public int childCount => children.Count;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        /// <summary>Moves under the new parent and keeps the world position.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = world;
        }

        public void Translate(float x, float y, float z) { localPosition += new Vector3(x, y, z); }

        public Transform GetChild(int index) => children[index];

        public Transform FindChild(string name) => children.Find(c => c.gameObject.name == name);
    }

    public class RectTransform : Transform
    {
        public Vector2 offsetMin;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) { EngineHost.Step(this, routine); }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class BoxCollider : Component
    {
        public Vector3 size;
        public Vector3 center;
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// Both methods only log a line; nothing is emitted or cleared.
        /// </summary>
        public void Clear(bool withChildren) { Debug.Log($"[particles] {gameObject.name} cleared"); }
        public void Play() { Debug.Log($"[particles] {gameObject.name} playing"); }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        internal static float time;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Resources
    {
        internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path) => assets.TryGetValue(path, out Object o) ? o : null;
    }

    public static class Application
    {
        static string dataPath = Path.Combine(Path.GetTempPath(), "game-persistent");

        public static string loadedLevelName { get; private set; } = "";

        /// <summary>Settable here so that each run or test can have a save folder of its own.</summary>
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(dataPath); return dataPath; }
            set { dataPath = value; }
        }

        /// <summary>Names the scene as loaded; building its objects is the host's part.</summary>
        public static void LoadLevel(string name)
        {
            // The objects of the current scene stay alive here, while Unity destroys them when it
            // loads a level.
            loadedLevelName = name;
            Debug.Log($"[scene] {name} loaded");
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        /// <summary>
        /// System.Text.Json with IncludeFields writes public fields and public properties but skips
        /// private fields; Unity's JsonUtility writes public fields and [SerializeField] private
        /// fields, and no properties.
        /// </summary>
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    /// <summary>The host's part only: runs frames, registers assets and empties the scene.</summary>
    public static class EngineHost
    {
        class Routine { public MonoBehaviour owner; public IEnumerator body; public float due; }
        static List<Routine> routines = new List<Routine>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Registers an asset for Resources.Load; it leaves the scene and never runs.</summary>
        public static void AddResource(string path, GameObject asset)
        {
            foreach (GameObject go in Tree(asset)) GameObject.scene.Remove(go);
            Resources.assets[path] = asset;
        }

        static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children)
                foreach (GameObject g in Tree(child.gameObject)) yield return g;
        }

        /// <summary>One frame of the given length: Awake once, then Start once, for each script
        /// of an active object, then FixedUpdate and Update, then the tweens and the due
        /// coroutines.</summary>
        public static void RunFrame(float seconds)
        {
            Time.deltaTime = seconds;
            Time.time += seconds;
            foreach (MonoBehaviour mb in Active(false)) if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            foreach (MonoBehaviour mb in Active(true)) if (mb.awoken && !mb.started) { mb.started = true; Call(mb, "Start"); }
            // FixedUpdate runs exactly once per frame here; Unity runs it at a fixed timestep,
            // which can be zero or several times per frame.
            foreach (MonoBehaviour mb in Active(true)) if (mb.started) Call(mb, "FixedUpdate");
            foreach (MonoBehaviour mb in Active(true)) if (mb.started) Call(mb, "Update");
            DG.Tweening.DOTween.Tick(seconds);
            foreach (Routine r in routines.ToArray())
                if (r.due <= Time.time && r.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(r);
                    Step(r.owner, r.body);
                }
        }

        /// <summary>Destroys every object in the scene (OnDisable, then OnDestroy, for the
        /// scripts that woke), with the assets, tweens and coroutines.</summary>
        public static void ClearScene()
        {
            foreach (MonoBehaviour mb in Active(false))
                if (mb.awoken) { Call(mb, "OnDisable"); Call(mb, "OnDestroy"); }
            foreach (GameObject go in GameObject.scene)
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            GameObject.scene.Clear();
            Resources.assets.Clear();
            routines.Clear();
            DG.Tweening.DOTween.KillAll();
        }

        static List<MonoBehaviour> Active(bool enabledOnly)
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in GameObject.scene.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour mb && (mb.enabled || !enabledOnly)) list.Add(mb);
            return list;
        }

        static void Call(MonoBehaviour mb, string name)
        {
            if (!methods.TryGetValue((mb.GetType(), name), out MethodInfo m))
                methods[(mb.GetType(), name)] = m = mb.GetType().GetMethod(name,
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            m?.Invoke(mb, null);
        }

        internal static void Step(MonoBehaviour owner, IEnumerator body)
        {
            if (!body.MoveNext()) return;
            float wait = body.Current is WaitForSeconds w ? w.seconds : 0;
            routines.Add(new Routine { owner = owner, body = body, due = Time.time + wait });
        }
    }
}
