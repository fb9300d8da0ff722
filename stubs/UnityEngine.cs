// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): a plain host, not the engine.
// Host.Frame advances one frame: Awake, Start, Update, coroutines, tweens, animators, audio, mouse events, then destroys.
// The screen is 1000 x 1000 pixels; Camera.main shows 100 pixels a world unit around its position. Rotation is kept as
// z angles only and does not turn children's positions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>What the example and the tests use to play the engine's part.</summary>
    public static class Host
    {
        public static readonly List<string> Lines = new List<string>();
        public static Vector3 MousePosition;
        public static bool MouseHeld;
        public static readonly List<Touch> Touches = new List<Touch>();
        public static readonly HashSet<KeyCode> Keys = new HashSet<KeyCode>();
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly Dictionary<string, Object> Assets = new Dictionary<string, Object>();
        static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
        static readonly List<Routine> routines = new List<Routine>();
        static int frame;
        internal static bool wasHeld;
        static GameObject pressed;

        class Routine { public MonoBehaviour owner; public IEnumerator body; public int frame; public float until; }

        /// <summary>One line of what the engine reports: logs, URLs, scenes, sounds, particles, ads.</summary>
        public static void Print(string line)
        {
            Lines.Add(line);
            Console.WriteLine(line);
        }

        /// <summary>Numbers as the host prints them: at most three decimals, comma-separated.</summary>
        public static string Show(params float[] numbers)
        {
            return string.Join(",", numbers.Select(n => n.ToString("0.###", CultureInfo.InvariantCulture)));
        }

        /// <summary>Makes an asset that Resources.Load returns by its name; a GameObject leaves the scene as a prefab.</summary>
        public static void Register(Object asset)
        {
            Assets[asset.name] = asset;
            if (asset is GameObject prefab)
                foreach (var t in prefab.transform.Tree())
                    Objects.Remove(t.gameObject);
        }

        /// <summary>Screen pixels of a world point, as Camera.main shows it.</summary>
        public static Vector3 ToScreen(Vector2 world)
        {
            Vector3 c = Camera.main.transform.position;
            return new Vector3((world.x - c.x) * 100 + 500, (world.y - c.y) * 100 + 500, 0);
        }

        public static void Frame(float dt)
        {
            Time.deltaTime = dt;
            Time.time += dt;
            frame++;
            foreach (var b in Live<MonoBehaviour>().Where(b => !b.awoken))
            {
                b.awoken = true;
                Call(b, "Awake", null);
            }
            foreach (var b in Live<MonoBehaviour>().Where(b => b.awoken && b.enabled && !b.started))
            {
                b.started = true;
                Call(b, "Start", null);
            }
            foreach (var b in Live<MonoBehaviour>().Where(b => b.enabled && b.started))
                Call(b, "Update", null);
            foreach (var r in routines.ToArray())
                if (r.owner == null || !r.owner.gameObject.activeInHierarchy)
                    routines.Remove(r);
                else if (r.frame < frame && Time.time >= r.until - 0.0001f)
                    Step(r);
            DG.Tweening.Core.TweenManager.Step(dt);
            foreach (var a in Live<Animator>().Where(a => a.enabled))
                a.normalizedTime += a.speed * dt / a.runtimeAnimatorController.animationClips[0].length;
            foreach (var s in Live<AudioSource>())
                s.Step(dt);
            Mouse();
            foreach (var d in doomed.Where(d => d.at <= Time.time + 0.0001f).ToArray())
            {
                Kill(d.obj);
                doomed.Remove(d);
            }
            Touches.Clear();
            Keys.Clear();
        }

        /// <summary>Clears the whole scene, kept objects and assets too, for a new run.</summary>
        public static void Reset()
        {
            foreach (var o in Objects.ToArray())
                Kill(o);
            doomed.Clear();
            routines.Clear();
            Assets.Clear();
            Lines.Clear();
            Touches.Clear();
            Keys.Clear();
            MouseHeld = wasHeld = false;
            pressed = null;
            Time.time = 0;
        }

        static void Mouse()
        {
            if (Input.GetMouseButtonDown(0))
            {
                pressed = Physics.Raycast(Camera.main.ScreenPointToRay(MousePosition), out RaycastHit hit) ? hit.collider.gameObject : null;
                Broadcast(pressed, "OnMouseDown", null);
            }
            else if (MouseHeld)
                Broadcast(pressed, "OnMouseDrag", null);
            else if (Input.GetMouseButtonUp(0))
                Broadcast(pressed, "OnMouseUp", null);
            wasHeld = MouseHeld;
        }

        internal static IEnumerable<T> Live<T>() where T : Component
        {
            return Objects.ToArray().Where(o => o.activeInHierarchy).SelectMany(o => o.components.ToArray()).OfType<T>();
        }

        internal static void Doom(Object o, float delay)
        {
            doomed.Add((o, Time.time + delay));
        }

        static void Kill(Object o)
        {
            if (o is GameObject go)
            {
                foreach (var t in go.transform.Tree().ToArray())
                {
                    Objects.Remove(t.gameObject);
                    t.gameObject.destroyed = true;
                    t.gameObject.components.ForEach(c => c.destroyed = true);
                }
                go.transform.SetParent(null);
            }
            else if (o is Component c && !(c is Transform))
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        /// <summary>Calls a method by name on each MonoBehaviour of the object, as SendMessage does; returns how many had it.</summary>
        internal static int Broadcast(GameObject go, string method, object value)
        {
            int found = 0;
            if (go != null)
                foreach (var b in go.components.OfType<MonoBehaviour>().ToArray())
                    if (Call(b, method, value))
                        found++;
            return found;
        }

        static bool Call(MonoBehaviour b, string method, object value)
        {
            int count = value == null ? 0 : 1;
            var m = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == count);
            if (m == null)
                return false;
            Guard(b.GetType().Name + "." + method + " on " + b.name, () =>
            {
                object[] args = count == 0 ? null : new[] { Convert.ChangeType(value, m.GetParameters()[0].ParameterType) };
                if (m.Invoke(b, args) is IEnumerator routine)
                    StartCoroutine(b, routine);
            });
            return true;
        }

        /// <summary>Runs a script's code; an exception is printed and the frame goes on, as in the engine.</summary>
        internal static void Guard(string where, Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null)
                    e = e.InnerException;
                Print("exception in " + where + ": " + e.GetType().Name + ": " + e.Message);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
            return new Coroutine();
        }

        static void Step(Routine r)
        {
            bool more = false;
            Guard(r.owner.name + " coroutine", () => more = r.body.MoveNext());
            if (!more)
                routines.Remove(r);
            r.frame = frame;
            r.until = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }
    }

    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        /// <summary>
        /// Only a GameObject can be copied here, so passing a component throws
        /// InvalidCastException; Unity copies the component's object and returns the copied
        /// component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var go = (GameObject)(Object)original;
            return (T)(Object)Copy(go, null, go.transform.position);
        }

        /// <summary>
        /// The rotation argument is ignored in this stub, whereas Unity gives the copy that
        /// rotation.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)(Object)Copy((GameObject)(Object)original, parent, position);
        }

        static GameObject Copy(GameObject original, Transform parent, Vector3 position)
        {
            var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, activeSelf = original.activeSelf };
            foreach (var c in original.components.Where(c => !(c is Transform)))
            {
                // MemberwiseClone shares arrays and object references with the original, so a
                // copied field still points into the original's hierarchy; Unity copies serialized
                // arrays and remaps references to the cloned hierarchy.
                var k = (Component)c.MemberwiseClone();
                k.gameObject = copy;
                k.awoken = k.started = false;
                copy.components.Add(k);
            }
            copy.transform.SetParent(parent);
            copy.transform.localScale = original.transform.localScale;
            copy.transform.localEulerAngles = original.transform.localEulerAngles;
            copy.transform.position = position;
            foreach (var child in original.transform.children)
                Copy(child.gameObject, copy.transform, child.position - original.transform.position + position);
            return copy;
        }

        /// <summary>Takes effect at the end of the frame t seconds on; null does nothing.</summary>
        public static void Destroy(Object obj, float t = 0)
        {
            if (obj != null)
                Host.Doom(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o && this == o;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            // Returns only the name, whereas Unity appends the type in parentheses.
            return name;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public int layer;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.Objects.Add(this);
        }

        /// <summary>Finds an active object by name.</summary>
        public static GameObject Find(string name)
        {
            // A name containing '/' is matched whole here; Unity reads it as a path.
            return Host.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        /// <summary>Adds the component, and those it requires; Awake and Start come in the next frame.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (var need in type.GetCustomAttributes<RequireComponent>(true))
                if (GetComponent(need.type) == null)
                    AddComponent(need.type);
            // Awake waits for the next frame here, whereas Unity runs Awake before AddComponent
            // returns when the object is active.
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public void SetActive(bool value)
        {
            // Only the flag changes in this stub; Unity also calls OnEnable or OnDisable on the
            // object's behaviours.
            activeSelf = value;
        }

        /// <summary>Calls the method on every MonoBehaviour of the object; an IEnumerator one runs as a coroutine.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (Host.Broadcast(this, methodName, value) == 0)
                Host.Print("error: SendMessage " + methodName + " has no receiver on " + name);
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Host.StartCoroutine(this, routine);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition);
            set => localPosition = parent == null ? value : Vector3.Divide(value - parent.position, parent.lossyScale);
        }

        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);
        public int childCount => children.Count;

        float WorldAngle => localEulerAngles.z + (parent == null ? 0 : parent.WorldAngle);

        /// <summary>Keeps the world position, scale and angle.</summary>
        public void SetParent(Transform p)
        {
            Vector3 world = position, scale = lossyScale;
            float angle = WorldAngle;
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
            position = world;
            localScale = p == null ? scale : Vector3.Divide(scale, p.lossyScale);
            localEulerAngles.z = angle - (p == null ? 0 : p.WorldAngle);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>Finds a child by a path of names, inactive ones too.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/'))
                if ((t = t?.children.FirstOrDefault(c => c.name == part)) == null)
                    return null;
            return t;
        }

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            // relativeTo is ignored and the angles are simply added, whereas Unity turns about
            // world axes for Space.World.
            localEulerAngles += eulers;
        }

        public void Translate(float x, float y, float z)
        {
            // Moves along world axes here, whereas Unity's Translate without a Space argument
            // moves along the object's own rotated axes.
            position += new Vector3(x, y, z);
        }

        internal IEnumerable<Transform> Tree()
        {
            return new[] { this }.Concat(children.SelectMany(c => c.Tree()));
        }
    }

    public enum Space { World, Self }

    public class Sprite : Object { }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
        public int sortingOrder;
        public string sortingLayerName = "Default";
    }

    public class SpriteMask : Behaviour
    {
        public Sprite sprite;
    }

    public class ParticleSystem : Component
    {
        public Color startColor = new Color(1, 1, 1, 1);
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Host.Print("particles: " + name);
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    /// <summary>A blank clip of a name; it lasts length seconds.</summary>
    public class AudioClip : Object
    {
        public float length = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        float left;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            PlayDelayed(0);
        }

        public void PlayDelayed(float delay)
        {
            if (clip == null)
                return;
            isPlaying = true;
            left = delay + clip.length;
            Host.Print("sound: " + clip.name + (delay > 0 ? " in " + delay + " s" : "") + (loop ? ", looping" : ""));
        }

        /// <summary>Plays the clip beside what the source already plays; Stop ends it too.</summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            // volumeScale is ignored in this stub, whereas Unity scales the one-shot's loudness by
            // it.
            if (clip == null)
                return;
            left = isPlaying ? Math.Max(left, clip.length) : clip.length;
            isPlaying = true;
            Host.Print("sound: " + clip.name);
        }

        public void Stop()
        {
            isPlaying = false;
        }

        internal void Step(float dt)
        {
            if (isPlaying && !loop && (left -= dt) <= 0)
                isPlaying = false;
        }
    }

    public class AnimationClip : Object
    {
        public float length = 1;
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = { new AnimationClip() };
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime, length;
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip;
    }

    /// <summary>Parameters, speed, and one clip whose normalizedTime grows by speed * dt / length.</summary>
    public class Animator : Behaviour
    {
        public float speed = 1;
        public RuntimeAnimatorController runtimeAnimatorController = new RuntimeAnimatorController();
        public float normalizedTime;
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public bool GetBool(string name)
        {
            return parameters.TryGetValue(name, out bool value) && value;
        }

        public void SetTrigger(string name)
        {
            // The trigger stays set here, since nothing consumes it the way Unity's transitions
            // reset a trigger once used.
            parameters[name] = true;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
        {
            return new AnimatorStateInfo { normalizedTime = normalizedTime, length = runtimeAnimatorController.animationClips[0].length };
        }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layer)
        {
            return new[] { new AnimatorClipInfo { clip = runtimeAnimatorController.animationClips[0] } };
        }
    }

    public class Animation : Behaviour
    {
        /// <summary>
        /// Always false in this stub, which never plays; Unity reports true while an animation
        /// runs.
        /// </summary>
        public bool isPlaying => false;
    }

    public class AnimationEvent { }

    /// <summary>A box of size times lossyScale around its object's position.</summary>
    public class BoxCollider : Behaviour
    {
        public Vector3 size = Vector3.one;

        /// <summary>Tests this one box, whatever its layer.</summary>
        public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            bool hits = gameObject.activeInHierarchy && Hits(ray.origin, maxDistance);
            hit = hits ? new RaycastHit { collider = this, transform = transform } : default;
            return hits;
        }

        internal bool Hits(Vector3 origin, float maxDistance)
        {
            Vector3 c = transform.position, s = Vector3.Scale(size, transform.lossyScale);
            // Only the x,y footprint is tested, and distance is the z gap to the box's centre,
            // since every ray here runs along +z; Unity tests the full box along the ray's
            // direction.
            return enabled && Mathf.Abs(origin.x - c.x) <= Mathf.Abs(s.x) / 2 && Mathf.Abs(origin.y - c.y) <= Mathf.Abs(s.y) / 2
                && c.z - origin.z <= maxDistance;
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Takes the first enabled camera of an active object, whatever its tag; Unity takes the
        /// camera tagged MainCamera.
        /// </summary>
        public static Camera main => Host.Live<Camera>().FirstOrDefault(c => c.enabled);

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - 500) / 100, c.y + (p.y - 500) / 100, c.z + p.z);
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            return new Ray { origin = ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), direction = new Vector3(0, 0, 1) };
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
    }

    public struct RaycastHit
    {
        public Transform transform;
        public BoxCollider collider;
    }

    /// <summary>One bit a layer.</summary>
    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask)
        {
            return mask.value;
        }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.PositiveInfinity, int layerMask = ~4)
        {
            return Raycast(ray.origin, ray.direction, out hit, maxDistance, layerMask);
        }

        /// <summary>Hits the nearest enabled BoxCollider of an active object on a layer in the mask whose box holds the ray's
        /// x,y; the default mask leaves out layer 2 (Ignore Raycast).</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = float.PositiveInfinity, int layerMask = ~4)
        {
            var box = Host.Live<BoxCollider>().Where(b => (layerMask >> b.gameObject.layer & 1) != 0 && b.Hits(origin, maxDistance))
                .OrderBy(b => b.transform.position.z).FirstOrDefault();
            hit = new RaycastHit { collider = box, transform = box?.transform };
            return box != null;
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum KeyCode { None, Escape }

    /// <summary>What the host set for this frame.</summary>
    public static class Input
    {
        public static int touchCount => Host.Touches.Count;
        public static Touch[] touches => Host.Touches.ToArray();
        public static Vector3 mousePosition => Host.MousePosition;

        public static bool GetMouseButton(int button)
        {
            return button == 0 && Host.MouseHeld;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && Host.MouseHeld && !Host.wasHeld;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && !Host.MouseHeld && Host.wasHeld;
        }

        public static bool GetKey(KeyCode key)
        {
            return Host.Keys.Contains(key);
        }
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine { }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max)
        {
            // Math.Clamp throws when min exceeds max, whereas Unity's Mathf.Clamp does not throw.
            return Math.Clamp(value, min, max);
        }

        public static float Sqrt(float f)
        {
            return MathF.Sqrt(f);
        }

        public static float Abs(float f)
        {
            return Math.Abs(f);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static float Range(float min, float max)
        {
            // NextDouble stays below 1, so max is never returned, whereas Unity's float Range may
            // return max.
            return min + (float)random.NextDouble() * (max - min);
        }

        /// <summary>The maximum is left out.</summary>
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Host.Print("log: " + message);
        }
    }

    public static class Application
    {
        /// <summary>
        /// A fixed value in this stub; in Unity it is the identifier set for the build.
        /// </summary>
        public static string identifier = "com.example.slime";

        public static void OpenURL(string url)
        {
            Host.Print("open url: " + url);
        }

        public static void Quit()
        {
            // Only prints here, whereas Unity closes the running player.
            Host.Print("quit");
        }
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            Host.Print("vibrate");
        }
    }

    public static class Resources
    {
        /// <summary>What the host registered under that name, or null.</summary>
        public static Object Load(string path)
        {
            return Host.Assets.TryGetValue(path, out Object asset) ? asset : null;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }
    }

    public struct Vector2
    {
        public float x, y;
        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 one => new Vector2(1, 1);

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        /// <summary>
        /// Formats as x,y with at most three decimals, unlike Unity's parenthesised form.
        /// </summary>
        public override string ToString() => Host.Show(x, y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        internal static Vector3 Divide(Vector3 a, Vector3 b) => new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);
        public override string ToString() => Host.Show(x, y, z);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public override string ToString() => Host.Show(r, g, b, a);
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type type)
        {
            this.type = type;
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
        public float fillAmount = 1;
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Loading a scene destroys, at the end of the frame, every object not kept with DontDestroyOnLoad.</summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            // Only destroys objects here; no objects of the named scene are made, as Unity would
            // load them.
            Load("scene: " + sceneName);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Load("scene: number " + sceneBuildIndex);
        }

        static void Load(string line)
        {
            Host.Print(line);
            foreach (var o in Host.Objects.Where(o => o.transform.parent == null && !o.kept))
                Object.Destroy(o);
        }
    }
}
