// Stand-in for the Unity engine's player loop: messages, coroutines, invokes, triggers, destroys,
// copies of objects and scene loads. Not part of Unity's API; the host drives it a frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public string name;
            public double wake;
            public int frame;
            public bool stopped;
        }

        internal class Invocation
        {
            public MonoBehaviour owner;
            public string name;
            public double next;
            public float rate;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Tuple<Object, double>> destroyQueue = new List<Tuple<Object, double>>();
        internal static readonly List<Routine> coroutines = new List<Routine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<string> labels = new List<string>();
        internal static double now;
        private static int frameCount;
        private static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
        private static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
        private const double Epsilon = 1e-4;

        /// <summary>Builds the named scene; set by the host.</summary>
        public static Action<string> sceneBuilder;

        /// <summary>The texts GUI.Label drew on the last frame.</summary>
        public static IReadOnlyList<string> Labels { get { return labels; } }

        internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => g.InScene).ToList(); }

        private static IEnumerable<MonoBehaviour> Behaviours()
        {
            return SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        private static bool Live(MonoBehaviour b) { return !b.destroyed && b.gameObject.InScene && b.gameObject.activeInHierarchy; }

        /// <summary>Runs one frame of dt seconds.</summary>
        public static void Frame(float dt)
        {
            frameCount++;
            now += dt;
            Time.deltaTime = dt;
            if (Input.GetMouseButtonDown(0))
            {
                var hit = Object.FindObjectsOfType<GUITexture>().FirstOrDefault(g => g.enabled && g.HitTest(Input.mousePosition));
                if (!(hit is null)) hit.gameObject.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
            }
            Triggers();
            foreach (var b in Behaviours().Where(b => !b.started && b.enabled && Live(b)))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (var b in Behaviours().Where(b => b.started && b.enabled && Live(b))) Send(b, "Update");
            foreach (var i in invokes.ToList().Where(i => now + Epsilon >= i.next && Live(i.owner) && invokes.Contains(i)))
            {
                i.next += i.rate;
                Send(i.owner, i.name);
            }
            invokes.RemoveAll(i => i.owner.destroyed);
            foreach (var r in coroutines.ToList().Where(r => !r.stopped && r.frame < frameCount && now + Epsilon >= r.wake && Live(r.owner)))
                Step(r);
            coroutines.RemoveAll(r => r.stopped || r.owner.destroyed);
            labels.Clear();
            foreach (var b in Behaviours().Where(b => b.started && b.enabled && Live(b))) Send(b, "OnGUI");
            foreach (var d in destroyQueue.ToList().Where(d => now + Epsilon >= d.Item2))
            {
                destroyQueue.Remove(d);
                DestroyNow(d.Item1);
            }
            Input.keysDown.Clear();
            Array.Clear(Input.buttonsDown, 0, 3);
            Array.Clear(Input.buttonsUp, 0, 3);
            Input.scrollDelta = 0;
            if (Application.loadedLevel != null) Load(Application.loadedLevel);
        }

        /// <summary>Destroys the scene's objects and asks the host for the named scene; a level that
        /// OnDestroy asks for meanwhile loads at the end of the next frame.</summary>
        public static void Load(string scene)
        {
            Console.WriteLine("Loading level " + scene);
            Application.loadedLevel = null;
            foreach (var g in SceneObjects().Where(g => g.transform.parent is null)) DestroyNow(g);
            destroyQueue.Clear();
            coroutines.Clear();
            invokes.Clear();
            touching.Clear();
            sceneBuilder(scene);
        }

        /// <summary>OnTriggerEnter, to both sides, when a trigger collider first overlaps another.</summary>
        private static void Triggers()
        {
            // Unlike Unity, this stub needs no Rigidbody, treats every collider as a sphere of its
            // radius and sends only OnTriggerEnter, never OnTriggerStay or OnTriggerExit.
            var colliders = Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToList();
            var overlapping = new HashSet<Tuple<Collider, Collider>>();
            foreach (var a in colliders)
                foreach (var b in colliders)
                    if (a.isTrigger && a.gameObject != b.gameObject && Vector3.Distance(a.transform.position, b.transform.position) <= a.radius + b.radius)
                        overlapping.Add(Tuple.Create(a, b));
            foreach (var pair in overlapping.Where(p => !touching.Contains(p)))
            {
                pair.Item1.gameObject.SendMessage("OnTriggerEnter", pair.Item2, SendMessageOptions.DontRequireReceiver);
                pair.Item2.gameObject.SendMessage("OnTriggerEnter", pair.Item1, SendMessageOptions.DontRequireReceiver);
            }
            touching = overlapping;
        }

        /// <summary>The most derived method of that name, whatever its access.</summary>
        private static MethodInfo Find(Type type, string name)
        {
            var key = Tuple.Create(type, name);
            if (!methods.TryGetValue(key, out var method))
            {
                for (var t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .FirstOrDefault(m => m.Name == name);
                methods[key] = method;
            }
            return method;
        }

        internal static object Call(MonoBehaviour target, string name, object value)
        {
            var method = Find(target.GetType(), name);
            return method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
        }

        /// <summary>Calls the message if the behaviour has it; an exception is printed and play goes on.</summary>
        internal static bool Send(MonoBehaviour target, string name, object value = null)
        {
            if (Find(target.GetType(), name) == null) return false;
            try
            {
                Call(target, name, value);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
            return true;
        }

        /// <summary>Awake and OnEnable for every behaviour below this object that has not woken.</summary>
        internal static void Wake(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            foreach (var b in g.components.OfType<MonoBehaviour>().Where(b => !b.awake).ToList())
            {
                b.awake = true;
                Send(b, "Awake");
                if (b.enabled) Send(b, "OnEnable");
            }
            foreach (var child in g.transform.children.ToList()) Wake(child.gameObject);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body, string name)
        {
            var routine = new Routine { owner = owner, body = body, name = name };
            coroutines.Add(routine);
            Step(routine);
            return new Coroutine();
        }

        private static void Step(Routine routine)
        {
            try
            {
                if (!routine.body.MoveNext())
                {
                    routine.stopped = true;
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                routine.stopped = true;
                return;
            }
            var wait = routine.body.Current as WaitForSeconds;
            // Any other yield, a started Coroutine included, resumes on the next frame in this
            // stub, whereas Unity waits for a yielded coroutine to finish.
            routine.wake = wait == null ? 0 : now + wait.seconds;
            routine.frame = frameCount;
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject g)
            {
                foreach (var b in g.components.OfType<MonoBehaviour>().Where(b => b.awake).ToList()) Send(b, "OnDestroy");
                foreach (var child in g.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (var c in g.components) c.destroyed = true;
                g.destroyed = true;
                objects.Remove(g);
            }
            else
            {
                var c = (Component)obj;
                if (c is MonoBehaviour b && b.awake) Send(b, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        /// <summary>A copy of the object with its children and its components' field values, named "NAME(Clone)".</summary>
        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            var map = new Dictionary<Object, Object>();
            var source = original as GameObject ?? ((Component)original).gameObject;
            var copy = Copy(source, null, map);
            copy.name = source.name + "(Clone)";
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation.Value;
            }
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                for (var t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var field in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    {
                        if (!field.IsPublic && !field.IsDefined(typeof(SerializeField))) continue;
                        var value = field.GetValue(pair.Key);
                        if (value is Object o && map.ContainsKey(o)) value = map[o];
                        else if (value is IList && !(value is Array)) value = Activator.CreateInstance(field.FieldType, value);
                        field.SetValue(pair.Value, value);
                    }
            Wake(copy);
            return map[original];
        }

        private static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name);
            copy.SetActive(source.activeSelf);
            copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var component = (Component)Activator.CreateInstance(c.GetType(), true);
                component.gameObject = copy;
                copy.components.Add(component);
                map[c] = component;
            }
            foreach (var child in source.transform.children) Copy(child.gameObject, copy.transform, map);
            return copy;
        }
    }

    public static class Application
    {
        internal static string loadedLevel;

        /// <summary>The scene is loaded at the end of the frame.</summary>
        public static void LoadLevel(string name) { loadedLevel = loadedLevel ?? name; }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        /// <summary>Host side: the prefab sits outside the scene, neither found nor updated.</summary>
        public static void Register(string path, GameObject prefab)
        {
            prefab.isPrefab = true;
            prefabs[path] = prefab;
        }

        /// <summary>
        /// Only prefabs the host registered are found, by exact path, while Unity loads assets from
        /// Resources folders.
        /// </summary>
        public static Object Load(string path) { return prefabs.TryGetValue(path, out var prefab) ? prefab : null; }

        public static T Load<T>(string path) where T : Object
        {
            var prefab = (GameObject)Load(path);
            return prefab == null ? null : prefab as T ?? prefab.GetComponent(typeof(T)) as T;
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get { return (float)Engine.now; } }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1280×720 in this stub, unlike Unity, which reports the window's
        /// size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Physics
    {
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            // Every collider counts as a sphere of its radius here, where Unity tests the
            // collider's real shape.
            return Object.FindObjectsOfType<Collider>()
                .Where(c => c.enabled && Vector3.Distance(c.transform.position, position) <= radius + c.radius).ToArray();
        }
    }

    /// <summary>Host side: the host sets the input for the coming frame; the frame clears what is one frame long.</summary>
    public static class Input
    {
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static readonly bool[] buttonsDown = new bool[3], buttonsUp = new bool[3];
        public static float scrollDelta;
        public static Vector3 mousePosition;

        public static bool anyKeyDown { get { return keysDown.Count > 0 || buttonsDown.Contains(true); } }

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return buttonsDown[button]; }
        public static bool GetMouseButtonUp(int button) { return buttonsUp[button]; }
        /// <summary>
        /// Every other axis gives 0 in this stub, while Unity reads the axes set up in its input
        /// settings.
        /// </summary>
        public static float GetAxis(string axisName) { return axisName == "Mouse ScrollWheel" ? scrollDelta : 0; }
    }

    /// <summary>
    /// Only these keys exist, numbered from 0, unlike Unity's KeyCode, where Space is 32.
    /// </summary>
    public enum KeyCode
    {
        None, Space, Return, Escape,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }
}
