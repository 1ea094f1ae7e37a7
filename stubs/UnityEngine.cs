// Stand-in for the Unity engine (UnityEngine), outside code that is not rebuilt here. It holds only
// what the game's scripts call: objects and components with Unity's life cycle, a fixed-step frame
// loop, coroutines, plain box-trigger physics and rigidbody spin, resources read from the bundled
// JSON files, and scene loading. Nothing is drawn or heard; the scenes are built in code by the
// start (example/), and `Engine` is the host's side of the loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    /// <summary>
    /// Imitates the parts of the Unity engine that the game calls, keeping every object in static
    /// lists on Engine rather than in a scene. Engine.Frame is the whole loop. It advances Time by
    /// a fixed 1/30 s and calls Start, then Update, on live behaviours. It then checks box
    /// overlaps, sends trigger messages, spins rigidbodies and resumes coroutines. Only after all
    /// that does it destroy queued objects and build any level that was asked for. Message handlers
    /// are found by reflection and are skipped when a script has no method of that name.
    /// </summary>
    public class HideInInspector : Attribute { }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public override string ToString() { return "(" + x + ", " + y + ")"; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
        /// <summary>
        /// Here t is not clamped, so values outside 0..1 extrapolate; Unity's Vector3.Lerp clamps t
        /// to that range.
        /// </summary>
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }
        public override bool Equals(object o) { return o is Vector3 v && this == v; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public struct Vector4
    {
        public float x, y, z, w;
        public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b) : this(r, g, b, 1f) { }
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color black { get { return new Color(0, 0, 0); } }
        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color green { get { return new Color(0, 1, 0); } }
        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
        /// <summary>
        /// Here t is not clamped, so values outside 0..1 extrapolate; Unity's Color.Lerp clamps t
        /// to that range.
        /// </summary>
        public static Color Lerp(Color x, Color y, float t)
        {
            return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
        }
        /// <summary>
        /// Compares the components exactly, whereas Unity's Color equality allows a tiny
        /// difference, as its Vector4 equality does.
        /// </summary>
        public static bool operator ==(Color x, Color y) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
        public static bool operator !=(Color x, Color y) { return !(x == y); }
        public override bool Equals(object o) { return o is Color c && this == c; }
        public override int GetHashCode() { return r.GetHashCode() ^ g.GetHashCode() ^ b.GetHashCode() ^ a.GetHashCode(); }
        public override string ToString() { return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")"; }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Rad2Deg = 180f / PI;
        public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
        public static float Clamp01(float v) { return Clamp(v, 0f, 1f); }
        public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
        public static int Max(int a, int b) { return a > b ? a : b; }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static int seed { set { rng = new System.Random(value); } }
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Coroutine { }

    public class Object
    {
        internal bool destroyed;
        string objectName = string.Empty;
        public virtual string name { get { return objectName; } set { objectName = value; } }

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static Object Instantiate(Object original)
        {
            GameObject source = original is Component c ? c.gameObject : (GameObject)original;
            GameObject copy = Engine.Clone(source);
            Engine.Refresh(copy);
            return original is Component ? copy.GetComponent(original.GetType()) : copy;
        }
        public static void Destroy(Object obj) { if (obj != null) Engine.destroyQueue.Add(obj); }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class AudioClip : Object { }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool isPrefab;
        public int layer;
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; ; t = t.parent)
                {
                    if (t.gameObject.destroyed || !t.gameObject.active) return false;
                    if (t.parent == null) return !t.gameObject.isPrefab;
                }
            }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.Refresh(this);
        }

        internal void Attach(Component c)
        {
            c.owner = this;
            components.Add(c);
            if (c is Behaviour b) Engine.behaviours.Add(b);
            if (c is Rigidbody r) Engine.bodies.Add(r);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Attach(c);
            Engine.Refresh(this);
            return c;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components) if (!c.destroyed && c is T t) found.Add(t);
            return found.ToArray();
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }
        /// <summary>
        /// In this stub, a missing handler is skipped silently; Unity's default SendMessage logs an
        /// error when no component receives the message.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour m && !m.destroyed) Engine.Call(m, methodName, value);
        }

        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
    }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
        public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
        public Rigidbody rigidbody { get { return owner.rigidbody; } }
        public Animation animation { get { return owner.animation; } }
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true, awoken, onEnabled;
        public bool enabled
        {
            get { return isEnabled; }
            set { if (isEnabled == value) return; isEnabled = value; Engine.RefreshBehaviour(this); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, null, routine); }
        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo method = Engine.FindMethod(GetType(), methodName);
            return Engine.StartRoutine(this, methodName, (IEnumerator)method.Invoke(this, null));
        }
        public void StopCoroutine(string methodName)
        {
            foreach (Engine.Routine r in Engine.routines) if (r.owner == this && r.name == methodName) r.stopped = true;
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 euler;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Vector3 localEulerAngles
        {
            get { return new Vector3(Wrap(euler.x), Wrap(euler.y), Wrap(euler.z)); }
            set { euler = value; }
        }
        static float Wrap(float angle) { angle %= 360f; return angle < 0 ? angle + 360f : angle; }
        /// <summary>
        /// Adds the angles to the stored Euler angles; Unity composes the rotation, which gives a
        /// different result whenever more than one axis turns.
        /// </summary>
        public void Rotate(float x, float y, float z) { euler = euler + new Vector3(x, y, z); }

        public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }
        /// <summary>
        /// Only the world position is kept when worldPositionStays is true; Unity also keeps the
        /// world rotation and scale.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            if (worldPositionStays) position = world;
            Engine.Refresh(gameObject);
        }

        public Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }
        /// <summary>
        /// Rotation is ignored: only the parent's position and scale place the child, while Unity
        /// also turns the local offset by the parent's rotation.
        /// </summary>
        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition); }
            set
            {
                if (parentTransform == null) { localPosition = value; return; }
                Vector3 s = parentTransform.lossyScale, d = value - parentTransform.position;
                localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.Find(c => !c.gameObject.destroyed && c.name == part);
                if (t == null) return null;
            }
            return t;
        }
    }

    public class Collider : Behaviour { }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    /// <summary>
    /// Only spin is simulated. There is no velocity or gravity, and isKinematic is never read, so
    /// kinematic bodies still turn, unlike in Unity.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 angularVelocity;
        public float angularDrag = 0.05f;
        public float maxAngularVelocity = 7f;
        public bool isKinematic;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 1f;
        // Screen points are world points: the stand-in has no projection to undo.
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        // How many times a clip was started: the stand-in's only trace of a sound.
        public int timesPlayed;
        public void PlayOneShot(AudioClip audioClip) { timesPlayed++; }
    }

    public class AudioListener : Behaviour
    {
        public static bool pause;
        public static float volume = 1f;
    }

    public class Animation : Behaviour
    {
        public bool isPlaying;
        /// <summary>
        /// Always returns true and never ends; Unity returns false when there is no clip and clears
        /// isPlaying once the clip finishes.
        /// </summary>
        public bool Play() { isPlaying = true; return true; }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Load(path, typeof(TextAsset)); }
        /// <summary>
        /// The type argument is ignored: every hit is a TextAsset read from a .json file, so
        /// Load&lt;T&gt; with any other type gives null, unlike Unity, which returns an asset of
        /// the requested type.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = Path.Combine(Application.dataPath, "Game", "Resources", path + ".json");
            if (!File.Exists(file)) return null;
            return new TextAsset { name = path, text = File.ReadAllText(file) };
        }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
    }

    public static class Application
    {
        static string persistentPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".farmgame");
        // The engine's Assets folder: the bundled files lie under Game/Resources in it.
        public static string dataPath = AppContext.BaseDirectory.TrimEnd('/', '\\');
        public static string persistentDataPath
        {
            get { return persistentPath; }
            set { persistentPath = value; Directory.CreateDirectory(value); }
        }
        public static string loadedLevelName { get; internal set; } = string.Empty;
        // The level is built at the end of the frame, after the old one is destroyed.
        public static void LoadLevel(string name) { Engine.pendingLevel = name; }
    }

    /// <summary>
    /// The host's side of the engine: scene registration, the fixed-step frame loop and the list
    /// of live objects, for the start and the tests.
    /// </summary>
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public float resumeAt;
            public bool stopped;
        }

        public const float FixedStep = 1f / 30f;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Behaviour> behaviours = new List<Behaviour>();
        internal static List<Rigidbody> bodies = new List<Rigidbody>();
        internal static List<Routine> routines = new List<Routine>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static string pendingLevel;
        static bool loading;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        /// <summary>Exceptions thrown by scripts; the loop logs them and goes on, as the engine does.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// <summary>Marks a template object: it is never awake or updated, only copied.</summary>
        public static void MakePrefab(GameObject prefab) { prefab.isPrefab = true; }

        public static IEnumerable<GameObject> Objects { get { return objects.FindAll(o => !o.destroyed); } }

        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
            objects.Clear(); behaviours.Clear(); bodies.Clear(); routines.Clear(); destroyQueue.Clear();
            contacts.Clear(); scenes.Clear(); Exceptions.Clear();
            pendingLevel = null;
            Time.time = 0; Time.deltaTime = FixedStep;
            AudioListener.pause = false; AudioListener.volume = 1f;
            EasyTouch.Reset();
            InAppPurchaseManager.Reset();
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FixedStep - 1e-4);
            for (int i = 0; i < frames; i++) Frame();
        }

        /// <summary>
        /// Unity runs physics and trigger messages before Update; here they follow Update, and
        /// FixedUpdate and LateUpdate are never called.
        /// </summary>
        public static void Frame()
        {
            Time.deltaTime = FixedStep;
            Time.time += FixedStep;
            Behaviour[] live = behaviours.ToArray();
            foreach (Behaviour b in live)
                if (b is MonoBehaviour m && !m.started && Live(m)) { m.started = true; Call(m, "Start", null); }
            foreach (Behaviour b in live) if (Live(b)) Call(b, "Update", null);
            Physics();
            foreach (Routine r in routines.ToArray())
                if (!r.stopped && Time.time >= r.resumeAt - 1e-4f && r.owner.gameObject.activeInHierarchy) Step(r);
            routines.RemoveAll(r => r.stopped || r.owner.destroyed);
            if (destroyQueue.Count > 0)
            {
                foreach (Object o in destroyQueue.ToArray()) DestroyNow(o);
                destroyQueue.Clear();
                Compact();
            }
            if (pendingLevel != null) LoadPendingLevel();
        }

        static bool Live(Behaviour b) { return !b.destroyed && b.onEnabled; }

        static void LoadPendingLevel()
        {
            string name = pendingLevel;
            pendingLevel = null;
            foreach (GameObject go in objects.ToArray()) if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
            Compact();
            contacts.Clear();
            Application.loadedLevelName = name;
            loading = true;
            try { scenes[name](); }
            finally { loading = false; }
            foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) Refresh(go);
        }

        // Awake when a behaviour first becomes active, OnEnable/OnDisable as its state changes.
        internal static void Refresh(GameObject go)
        {
            if (loading || go.destroyed) return;
            foreach (Component c in go.components.ToArray()) if (c is Behaviour b) RefreshBehaviour(b);
            foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
        }

        internal static void RefreshBehaviour(Behaviour b)
        {
            if (loading || b.destroyed) return;
            if (b.gameObject.activeInHierarchy)
            {
                if (!b.awoken) { b.awoken = true; Call(b, "Awake", null); }
                if (b.isEnabled && !b.onEnabled && !b.destroyed && b.gameObject.activeInHierarchy) { b.onEnabled = true; Call(b, "OnEnable", null); }
                else if (!b.isEnabled && b.onEnabled) { b.onEnabled = false; Call(b, "OnDisable", null); }
            }
            else if (b.onEnabled) { b.onEnabled = false; Call(b, "OnDisable", null); }
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is Component component)
            {
                if (component is Behaviour b && b.onEnabled) { b.onEnabled = false; Call(b, "OnDisable", null); }
                if (component is Behaviour a && a.awoken) Call(a, "OnDestroy", null);
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                return;
            }
            GameObject go = (GameObject)obj;
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
            foreach (Component c in go.components.ToArray())
            {
                if (c is Behaviour b && b.onEnabled) { b.onEnabled = false; Call(b, "OnDisable", null); }
                if (c is Behaviour a && a.awoken) Call(a, "OnDestroy", null);
                c.destroyed = true;
            }
            go.destroyed = true;
        }

        static void Compact()
        {
            objects.RemoveAll(o => o.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            bodies.RemoveAll(r => r.destroyed);
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsAbstract) { found = m; break; }
            methods[(type, name)] = found;
            return found;
        }

        // Calls a message handler, private or inherited, with its argument when it takes one.
        internal static void Call(Component target, string name, object value)
        {
            MethodInfo method = FindMethod(target.GetType(), name);
            if (method == null) return;
            try { method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        internal static void Report(Exception e)
        {
            Exceptions.Add(e);
            Console.Error.WriteLine("Exception: " + e);
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, string name, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, name = name };
            r.stack.Push(body);
            routines.Add(r);
            Step(r);
            return new Coroutine();
        }

        static void Step(Routine r)
        {
            try
            {
                while (!r.stopped)
                {
                    IEnumerator top = r.stack.Peek();
                    if (!top.MoveNext())
                    {
                        r.stack.Pop();
                        if (r.stack.Count == 0) r.stopped = true;
                        continue;
                    }
                    if (top.Current is IEnumerator nested) { r.stack.Push(nested); continue; }
                    r.resumeAt = Time.time + (top.Current is WaitForSeconds w ? w.seconds : FixedStep);
                    return;
                }
            }
            catch (Exception e) { r.stopped = true; Report(e); }
        }

        // Enabled boxes of which one has a rigidbody touch when they overlap on every axis.
        static void Physics()
        {
            // Every overlapping pair of boxes gets trigger messages, and box rotation is ignored;
            // Unity sends OnTrigger messages only when one of the colliders is marked as a
            // trigger, and it tests the rotated boxes.
            List<BoxCollider> boxes = new List<BoxCollider>();
            List<Rigidbody> owners = new List<Rigidbody>();
            foreach (Behaviour b in behaviours) if (b is BoxCollider box && Live(box)) { boxes.Add(box); owners.Add(Attached(box)); }
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                if (owners[i] == null) continue;
                BoxCollider a = boxes[i];
                for (int j = 0; j < boxes.Count; j++)
                {
                    BoxCollider b = boxes[j];
                    if (owners[j] == owners[i] || !Overlap(a, b)) continue;
                    bool aFirst = a.GetHashCode() < b.GetHashCode();
                    now.Add(aFirst ? (a, b) : (b, a));
                }
            }
            foreach (var pair in now) Touch(pair, contacts.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var pair in contacts) if (!now.Contains(pair) && Live(pair.Item1) && Live(pair.Item2)) Touch(pair, "OnTriggerExit");
            contacts = now;

            foreach (Rigidbody body in bodies.ToArray())
            {
                if (body.destroyed || !body.gameObject.activeInHierarchy) continue;
                Vector3 w = body.angularVelocity;
                if (w.magnitude > body.maxAngularVelocity) w = w * (body.maxAngularVelocity / w.magnitude);
                body.transform.Rotate(w.x * FixedStep * Mathf.Rad2Deg, w.y * FixedStep * Mathf.Rad2Deg, w.z * FixedStep * Mathf.Rad2Deg);
                w = w * Math.Max(0f, 1f - FixedStep * body.angularDrag);
                body.angularVelocity = w.magnitude < 0.05f ? Vector3.zero : w;
            }
        }

        // A collider belongs to the rigidbody on its object or the nearest one above it.
        static Rigidbody Attached(Collider c)
        {
            for (Transform t = c.transform; t != null; t = t.parent)
            {
                Rigidbody body = t.gameObject.rigidbody;
                if (body != null) return body;
            }
            return null;
        }

        static void Touch((Collider, Collider) pair, string message)
        {
            if (Live(pair.Item1) && Live(pair.Item2)) pair.Item1.gameObject.SendMessage(message, pair.Item2);
            if (Live(pair.Item1) && Live(pair.Item2)) pair.Item2.gameObject.SendMessage(message, pair.Item1);
        }

        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 sa = a.transform.lossyScale, sb = b.transform.lossyScale;
            Vector3 ca = a.transform.position + Vector3.Scale(a.center, sa), cb = b.transform.position + Vector3.Scale(b.center, sb);
            Vector3 ha = Vector3.Scale(a.size, sa) * 0.5f, hb = Vector3.Scale(b.size, sb) * 0.5f;
            return Math.Abs(ca.x - cb.x) < Math.Abs(ha.x) + Math.Abs(hb.x)
                && Math.Abs(ca.y - cb.y) < Math.Abs(ha.y) + Math.Abs(hb.y)
                && Math.Abs(ca.z - cb.z) <= Math.Abs(ha.z) + Math.Abs(hb.z);
        }

        // Copies a hierarchy with its components; references into it point at the copies.
        internal static GameObject Clone(GameObject source)
        {
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<(Component, Component)> pairs = new List<(Component, Component)>();
            bool wasLoading = loading;
            loading = true;
            GameObject copy;
            try { copy = CloneTree(source, map, pairs); }
            finally { loading = wasLoading; }
            foreach ((Component from, Component to) in pairs)
            {
                // Copies every instance field, private ones included, whereas Unity's Instantiate
                // copies only serialized fields.
                for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(to, Remap(f.GetValue(from), map));
                if (from is Behaviour fb) ((Behaviour)to).isEnabled = fb.isEnabled;
            }
            return copy;
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            GameObject copy = new GameObject(source.name) { layer = source.layer, active = source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.localEulerAngles = source.transform.localEulerAngles;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType());
                copy.Attach(n);
                map[c] = n;
                pairs.Add((c, n));
            }
            foreach (Transform child in source.transform.children)
                if (!child.gameObject.destroyed) CloneTree(child.gameObject, map, pairs).transform.SetParent(copy.transform, false);
            return copy;
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (map.TryGetValue(value, out object mapped)) return mapped;
            if (value is Array array)
            {
                Array fresh = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) fresh.SetValue(Remap(array.GetValue(i), map), i);
                return fresh;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList fresh = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) fresh.Add(Remap(item, map));
                return fresh;
            }
            if (value is EventDelegate d) return new EventDelegate((MonoBehaviour)Remap(d.target, map), d.methodName);
            return value;
        }
    }
}
