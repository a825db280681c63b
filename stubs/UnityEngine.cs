// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement), not Unity
// itself: only the members that the game's scripts and host/ call. Engine is the stand-in's own frame
// loop and scene loader, driven by host/. Nothing is drawn and no physics runs; positions are world
// positions, and parents only carry SetActive and Destroy to their children.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The build list: each scene's name and the code that builds its objects.</summary>
        public static List<(string name, Action build)> BuildList = new List<(string name, Action build)>();
        public static bool Quit;
        internal static int loaded = -1, pending = -1;
        internal static double clock;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Timer> timers = new List<Timer>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>Unloads the current scene, builds the one at this build index, then runs Awake and Start.</summary>
        public static void Load(int index)
        {
            foreach (var go in objects.ToArray())
                Kill(go);
            timers.Clear();
            loaded = index;
            pending = -1;
            Console.WriteLine("scene " + BuildList[index].name);
            BuildList[index].build();
            Begin();
        }

        /// <summary>One frame of 0.02 s times timeScale: Awake and Start for what is new, Update, due
        /// coroutines, invokes and destroys, LateUpdate, then the scene load asked for during the frame.
        /// True when it loaded one.</summary>
        public static bool Frame()
        {
            // deltaTime here is a fixed 0.02 s times timeScale on every frame, unlike Unity, where
            // it is the measured length of the last frame, scaled.
            Time.deltaTime = 0.02f * Time.timeScale;
            clock += Time.deltaTime;
            Begin();
            foreach (var b in Scripts().Where(b => b.started).ToList())
                Call(b, "Update");
            foreach (var t in timers.Where(t => t.at <= clock + 1e-4).ToList())
            {
                timers.Remove(t);
                if (t.owner == null || (t.owner && t.owner.gameObject.activeInHierarchy))
                    t.Run();
            }
            foreach (var b in Scripts().Where(b => b.started).ToList())
                Call(b, "LateUpdate");
            if (pending < 0)
                return false;
            Load(pending);
            return true;
        }

        static void Begin()
        {
            List<MonoBehaviour> asleep;
            while ((asleep = Scripts(true).Where(b => !b.awoken).ToList()).Count > 0)
                foreach (var b in asleep)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
            foreach (var b in Scripts().Where(b => !b.started).ToList())
            {
                b.started = true;
                Call(b, "Start");
            }
        }

        /// <summary>The scripts of active objects, in script execution order.</summary>
        static IEnumerable<MonoBehaviour> Scripts(bool disabledToo = false)
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>())
                .Where(b => disabledToo || b.enabled)
                .OrderBy(b => b.GetType().GetCustomAttribute<DefaultExecutionOrder>()?.order ?? 0).ToList();
        }

        /// <summary>Calls a script's method by name, public or not, as Unity's messages do; a thrown
        /// exception is printed and the game goes on.</summary>
        internal static void Call(object target, string name, object arg = null)
        {
            var key = (target.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null)
                return;
            try
            {
                var result = m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null);
                if (result is IEnumerator routine && target is MonoBehaviour b)
                    b.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine("exception in " + key.Item1.Name + "." + name + ": " + e.InnerException.Message);
            }
        }

        internal static void Kill(GameObject go)
        {
            go.destroyed = true;
            foreach (var c in go.components)
                c.destroyed = true;
            foreach (var child in go.transform.children.ToArray())
                Kill(child.gameObject);
            go.transform.parent = null;
            objects.Remove(go);
        }

        internal static void Step(IEnumerator routine, MonoBehaviour owner)
        {
            if (routine.MoveNext())
                timers.Add(new Timer { at = clock + (routine.Current is WaitForSeconds w ? w.seconds : 0), owner = owner, routine = routine });
        }
    }

    internal class Timer
    {
        public double at;
        public MonoBehaviour owner;
        public IEnumerator routine;
        public Action act;

        public void Run()
        {
            if (routine != null)
                Engine.Step(routine, owner);
            else
                act();
        }
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => (object)o != null && !o.destroyed;

        /// <summary>
        /// Only a GameObject is destroyed here, and any other Object passed in is ignored; Unity
        /// also removes a Component from its GameObject.
        /// </summary>
        public static void Destroy(Object obj, float t = 0)
        {
            if (obj is GameObject go)
                Engine.timers.Add(new Timer { at = Engine.clock + t, act = () => Engine.Kill(go) });
        }

        public static void DestroyObject(Object obj) => Destroy(obj);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => active = value;

        /// <summary>
        /// Here the new component's Awake and Start wait for the next scene load or frame, whereas
        /// Unity calls Awake during AddComponent on an active object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>
        /// A message that no script receives is dropped silently here; Unity's SendMessage logs an
        /// error by default when nothing receives it.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var b in GetComponents<MonoBehaviour>())
                Engine.Call(b, methodName, value);
        }

        /// <summary>
        /// Matches the bare name only; Unity's Find also takes a path with slashes through parents.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = new Quaternion(0, 0, 0, 1);
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 eulerAngles => rotation.eulerAngles;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public void DetachChildren()
        {
            foreach (var child in children.ToArray())
                child.parent = null;
        }

        public void Rotate(float x, float y, float z) => rotation = rotation * Quaternion.Euler(x, y, z);

        public void LookAt(Transform target)
        {
            var d = target.position - position;
            rotation = Quaternion.Euler(Quaternion.Degrees(Math.Atan2(-d.y, Math.Sqrt(d.x * d.x + d.z * d.z))), Quaternion.Degrees(Math.Atan2(d.x, d.z)), 0);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public static void print(object message) => Console.WriteLine(message);

        public void StartCoroutine(IEnumerator routine) => Engine.Step(routine, this);

        public void Invoke(string methodName, float time) =>
            Engine.timers.Add(new Timer { at = Engine.clock + time, owner = this, act = () => Engine.Call(this, methodName) });
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class DefaultExecutionOrder : Attribute
    {
        public int order { get; }

        public DefaultExecutionOrder(int order) => this.order = order;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound " + clip.name);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        /// <summary>Each frame is 0.02 s times timeScale of game time.</summary>
        public static float deltaTime = 0.02f, timeScale = 1;
    }

    /// <summary>
    /// Only ints are kept, and only in memory for the life of the process; Unity's PlayerPrefs also
    /// stores floats and strings and saves them to disk.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.TryGetValue(key, out var value) ? value : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public static class Application
    {
        public static int loadedLevel => Engine.loaded;

        /// <summary>The scene loads at the end of the frame.</summary>
        public static void LoadLevel(int index) => Engine.pending = index;
        /// <summary>
        /// An unknown name gives index -1, which leaves no load pending and also cancels one
        /// already asked for; Unity logs an error that the level is not in the build settings.
        /// </summary>
        public static void LoadLevel(string name) => LoadLevel(Engine.BuildList.FindIndex(s => s.name == name));

        public static void OpenURL(string url) => Console.WriteLine("open " + url);

        public static void Quit()
        {
            Console.WriteLine("quit");
            Engine.Quit = true;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 forward => new Vector3(0, 0, 1);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        static Quaternion From(N.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);
        N.Quaternion Numeric => new N.Quaternion(x, y, z, w);
        static N.Quaternion Axis(N.Vector3 axis, float degrees) => N.Quaternion.CreateFromAxisAngle(axis, degrees * (float)Math.PI / 180);

        /// <summary>Turns by z about the Z axis, then by x about X, then by y about Y, in degrees.</summary>
        public static Quaternion Euler(float x, float y, float z) =>
            From(Axis(N.Vector3.UnitY, y) * Axis(N.Vector3.UnitX, x) * Axis(N.Vector3.UnitZ, z));

        public static Quaternion operator *(Quaternion a, Quaternion b) => From(a.Numeric * b.Numeric);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var r = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), q.Numeric);
            return new Vector3(r.X, r.Y, r.Z);
        }

        /// <summary>The Euler angles that Euler takes, each in 0..360.</summary>
        public Vector3 eulerAngles
        {
            get
            {
                var f = this * Vector3.forward;
                var up = this * new Vector3(0, 1, 0);
                var right = this * new Vector3(1, 0, 0);
                return new Vector3(Degrees(Math.Asin(Math.Clamp(-f.y, -1, 1))), Degrees(Math.Atan2(f.x, f.z)), Degrees(Math.Atan2(right.y, up.y)));
            }
        }

        internal static float Degrees(double radians)
        {
            return ((float)(radians * 180 / Math.PI) % 360 + 360) % 360;
        }
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);

        /// <summary>Lerp between angles in degrees, the short way round.</summary>
        public static float LerpAngle(float a, float b, float t)
        {
            var d = ((b - a) % 360 + 360) % 360;
            if (d > 180)
                d -= 360;
            return a + d * Math.Clamp(t, 0f, 1f);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Application.LoadLevel(sceneName);

        /// <summary>
        /// The index is ignored and the loaded scene is always returned; Unity returns the scene at
        /// that index among the loaded scenes and throws when the index is out of range.
        /// </summary>
        public static Scene GetSceneAt(int index) => new Scene { name = Engine.BuildList[Engine.loaded].name };
    }
}
