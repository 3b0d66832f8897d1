// A stand-in for the Unity engine, which can't be had here: only the members that the game's
// scripts call, doing their work in the plainest way, and Host, the part that Unity plays itself
// (frames, clicks, a fresh scene). Its state is static, as Unity's is.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => FormattableString.Invariant($"({x:F1}, {y:F1}, {z:F1})");
    }

    /// <summary>A turn about the vertical axis, in degrees: the only turns the game makes.</summary>
    public struct Quaternion
    {
        public float yaw;
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            double r = q.yaw * Math.PI / 180;
            float c = (float)Math.Cos(r), s = (float)Math.Sin(r);
            return new Vector3(v.x * c + v.z * s, v.y, v.z * c - v.x * s);
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit { public Collider collider; }

    public class Object { public virtual string name { get; set; } }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new();
        internal readonly List<Component> components = new();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); all.Add(this); }
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;
        /// <summary>
        /// No Awake or OnEnable runs here, unlike Unity, which calls them inside AddComponent on an
        /// active object; the first call this stub makes is Start, in the next frame.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
        /// <summary>
        /// Any tag string is accepted here; Unity throws for a tag that is not defined.
        /// </summary>
        public static GameObject FindWithTag(string tag) => all.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
        /// <summary>
        /// A method that no behaviour has is skipped silently here; Unity by default logs an error
        /// when nothing receives the message.
        /// </summary>
        public void SendMessageUpwards(string methodName)
        {
            for (var t = transform; t != null; t = t.parent)
                foreach (var behaviour in t.gameObject.components.OfType<MonoBehaviour>().ToList())
                    behaviour.Call(methodName);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    /// <summary>A child's position is its parent's plus its local position; rotations are not inherited.</summary>
    public class Transform : Component
    {
        Transform parentTransform;
        readonly List<Transform> children = new();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }
        public Transform parent
        {
            get => parentTransform;
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Only yAngle is used here; Unity also turns about the x and z axes.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) => rotation.yaw += yAngle;
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
    }

    public class Behaviour : Component { public bool enabled = true; }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        public void StartCoroutine(IEnumerator routine) => Host.Step(this, routine);
        public void StartCoroutine(string methodName, object value) => StartCoroutine((IEnumerator)Call(methodName, value));
        public void StopAllCoroutines() => Host.pending.RemoveAll(p => p.owner == this && p.routine != null);
        public void Invoke(string methodName, float time) => Host.pending.Add(new Host.Pending(this, Time.now + time, null, methodName));
        internal object Call(string methodName, params object[] args) =>
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        internal static double now;
        public static float time => (float)now;
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        internal static bool clicked;
        /// <summary>
        /// Only the left button can report a press here; Unity reports the right and middle buttons
        /// too.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && clicked;
    }

    /// <summary>An axis-aligned box around its object's position, as large as its scale.</summary>
    public class Collider : Component
    {
        /// <summary>How far along the ray the box is; infinity for a miss or a ray that starts inside.</summary>
        internal float Distance(Vector3 origin, Vector3 direction)
        {
            Vector3 c = transform.position, h = transform.localScale * 0.5f;
            float near = 0, far = float.PositiveInfinity;
            bool inside = true;
            void Slab(float o, float d, float center, float half)
            {
                inside &= Math.Abs(o - center) <= half;
                float t1 = (center - half - o) / d, t2 = (center + half - o) / d;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            Slab(origin.x, direction.x, c.x, h.x);
            Slab(origin.y, direction.y, c.y, h.y);
            Slab(origin.z, direction.z, c.z, h.z);
            return inside || near > far ? float.PositiveInfinity : near;
        }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            foreach (var collider in GameObject.all.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Collider>()).Where(c => c != null))
            {
                float distance = collider.Distance(origin, direction);
                if (distance < maxDistance) { maxDistance = distance; hit.collider = collider; }
            }
            return hit.collider != null;
        }
    }

    /// <summary>Looks straight ahead along +z: a screen point is an offset from the camera's position.</summary>
    public class Camera : Component
    {
        public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position + new Vector3(position.x, position.y, 0), Vector3.forward);
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;
    }

    public class AnimationState { public float length; }

    /// <summary>Holds the clips' lengths; nothing is drawn, so playing only tells whether the clip is there.</summary>
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new();
        /// <summary>
        /// A missing clip name is added here with length 0; Unity's indexer returns null for it.
        /// </summary>
        public AnimationState this[string name] => states.TryGetValue(name, out var state) ? state : states[name] = new AnimationState();
        public bool Play(string animation) => states.ContainsKey(animation);
    }

    public class Sprite : Object { }
    public class SpriteRenderer : Component { public Sprite sprite; }
    public class TextMesh : Component { public string text = ""; }
    public class AudioClip : Object { }
    public class AudioSource : Behaviour { public bool loop; }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept only in memory and cleared by Host.Reset; Unity saves PlayerPrefs between runs.
        /// </summary>
        internal static readonly Dictionary<string, int> ints = new();
        public static int GetInt(string key) => ints.TryGetValue(key, out var value) ? value : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Application { public static int loadedLevel; }

    public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

    /// <summary>The host's part: a fresh scene, a click for one frame, and the frame loop.</summary>
    public static class Host
    {
        internal record Pending(MonoBehaviour owner, double due, IEnumerator routine, string method);
        internal static readonly List<Pending> pending = new();

        public static void Reset()
        {
            GameObject.all.Clear();
            pending.Clear();
            PlayerPrefs.ints.Clear();
            Time.now = 0;
            Time.timeScale = 1;
            Input.clicked = false;
        }

        public static void Click(Vector3 screenPoint)
        {
            Input.mousePosition = screenPoint;
            Input.clicked = true;
        }

        /// <summary>Start before the first Update, then Update, then due Invokes and coroutines, then bodies move.</summary>
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.now += Time.deltaTime;
            var live = GameObject.all.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
            foreach (var behaviour in live.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (var behaviour in live.Where(b => b.enabled && b.gameObject.activeInHierarchy))
                behaviour.Call("Update");
            foreach (var due in pending.Where(p => p.due <= Time.now + 1e-6).ToList())
                if (pending.Remove(due))
                {
                    if (due.routine != null) Step(due.owner, due.routine);
                    else due.owner.Call(due.method);
                }
            // Only velocity moves a body here; no gravity or collision acts, unlike a
            // non-kinematic Unity Rigidbody.
            foreach (var o in GameObject.all.Where(o => o.activeInHierarchy))
                if (o.GetComponent<Rigidbody>() is { isKinematic: false } body)
                    o.transform.position += body.velocity * Time.deltaTime;
            Input.clicked = false;
        }

        /// <summary>Runs a coroutine to its next yield and wakes it after that many seconds of scaled time.</summary>
        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            // A yield other than WaitForSeconds comes due at once, so a coroutine started in Start
            // or Update resumes in that same frame's pending pass; Unity resumes a null yield in
            // the next frame.
            if (routine.MoveNext())
                pending.Add(new Pending(owner, Time.now + (routine.Current is WaitForSeconds wait ? wait.seconds : 0), routine, null));
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text = ""; }
}
