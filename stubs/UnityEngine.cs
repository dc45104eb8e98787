// Stand-in for the Unity engine (UnityEngine): a plain stand-in with only the members that the
// game's scripts call, written from those callers. Objects live in one global scene; Engine.cs
// runs the frame loop that Unity would run.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }
        internal virtual bool alive => !destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || !a.alive, bNull = b is null || !b.alive;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = original.Clone(position, rotation);
            Engine.Wake(copy);
            return copy;
        }

        /// <summary>Takes effect at the end of the frame, or after the delay.</summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (!(obj is null)) Engine.DestroyLater(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            (target is Component c ? c.gameObject : (GameObject)target).keep = true;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        internal bool inScene, keep;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (inScene) Engine.scene.Add(this);
        }

        /// <summary>Runs Awake at once, unless the scene is being built or the object is a prefab.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (inScene && Engine.loading == 0) Engine.Wake(this);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found) return found;
            return default;
        }

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public void SetActive(bool value) => activeSelf = value;

        public static GameObject Find(string name) => Engine.scene.Find(g => g.activeSelf && g.name == name);

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.scene.Where(g => g.activeSelf && g.tag == tag).ToArray();

        /// <summary>A copy named name + "(Clone)", each component a copy of the original's fields; not woken.</summary>
        internal GameObject Clone(Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(name + "(Clone)") { tag = tag, activeSelf = activeSelf };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = transform.localScale;
            foreach (Component c in components.Skip(1))
            {
                Component k = c.Copy();
                k.gameObject = copy;
                copy.components.Add(k);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool awake, started;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool alive => !destroyed && !gameObject.destroyed;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component Copy()
        {
            Component copy = (Component)MemberwiseClone();
            copy.awake = copy.started = false;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine up to its first yield; it ends with its object.</summary>
        public void StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            StartCoroutine(Repeat(methodName, time, repeatRate));

        IEnumerator Repeat(string methodName, float time, float repeatRate)
        {
            yield return new WaitForSeconds(time);
            while (true)
            {
                Engine.Send(this, methodName);
                yield return new WaitForSeconds(repeatRate);
            }
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Transform parent;
        Quaternion _rotation = Quaternion.identity;

        /// <summary>Normalized when assigned, as Unity does.</summary>
        public Quaternion rotation
        {
            get => _rotation;
            set
            {
                float n = (float)System.Math.Sqrt(value.x * value.x + value.y * value.y + value.z * value.z + value.w * value.w);
                _rotation = n > 0f ? new Quaternion(value.x / n, value.y / n, value.z / n, value.w / n) : Quaternion.identity;
            }
        }

        public Vector3 up
        {
            get => rotation * new Vector3(0f, 1f, 0f);
            // Turns about z so that up points along the vector in the 2D plane.
            set => rotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(value.y, value.x) * Mathf.Rad2Deg - 90f);
        }

        public Vector3 right => rotation * new Vector3(1f, 0f, 0f);
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public int pixelWidth = 800, pixelHeight = 600;

        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main =>
            Engine.scene.Where(g => g.activeSelf && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>Orthographic: the screen's height spans twice orthographicSize, centred on the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = 2f * orthographicSize / pixelHeight;
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x - pixelWidth / 2f) * unit, c.y + (position.y - pixelHeight / 2f) * unit, c.z + position.z);
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;
    }

    public class Collider2D : Behaviour { }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject;
    }

    /// <summary>A blank placeholder for the art.</summary>
    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class ParticleSystem : Component
    {
        public MinMaxGradient startColor;
        public float startSize = 1f;
        public MainModule main => new MainModule(this);

        /// <summary>A handle: what is set on it is written through to the system.</summary>
        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) => this.system = system;
            public MinMaxGradient startColor { get => system.startColor; set => system.startColor = value; }
            public float startSize { get => system.startSize; set => system.startSize = value; }
        }

        public struct MinMaxGradient
        {
            public Color colorMin, colorMax;
            public MinMaxGradient(Color min, Color max) { colorMin = min; colorMax = max; }
            public override string ToString() => colorMin + " to " + colorMax;
        }
    }

    /// <summary>Prefabs by path, held outside the scene until instantiated.</summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        public static GameObject Load(string path) => prefabs.TryGetValue(path, out GameObject prefab) ? prefab : null;

        /// <summary>Host side: a new, empty prefab under this path, named after its last part.</summary>
        public static GameObject Add(string path)
        {
            GameObject prefab = new GameObject(System.IO.Path.GetFileName(path), false);
            prefabs[path] = prefab;
            return prefab;
        }
    }

    public enum KeyCode { Space, L, P, T }

    /// <summary>Set by the host each frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float> { ["Horizontal"] = 0f, ["Vertical"] = 0f };
        static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();
        static bool mouseDown, clicked;

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static float GetAxis(string axisName) => axes[axisName];

        /// <summary>Host side: the keys go down together on the next frame and up on the one after.</summary>
        public static void Press(params KeyCode[] keys) => pressed.UnionWith(keys);

        /// <summary>Host side: the left button goes down on the next frame.</summary>
        public static void Click() => clicked = true;

        internal static void NextFrame()
        {
            up = down;
            down = pressed;
            pressed = new HashSet<KeyCode>();
            mouseDown = clicked;
            clicked = false;
        }

        internal static void Reset()
        {
            down.Clear(); up.Clear(); pressed.Clear();
            mouseDown = clicked = false;
            mousePosition = default;
            axes["Horizontal"] = axes["Vertical"] = 0f;
        }
    }

    public static class Time
    {
        public static float deltaTime = Engine.step;
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
        public static void LogError(object message) => System.Console.WriteLine("Error: " + message);
    }

    public sealed class SerializeField : System.Attribute { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads at the start of the next frame, as Unity does.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;
    }
}

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        public float value;
    }
}

namespace UnityEngine.Networking
{
    // Stand-in for Unity's legacy UNET layer: this process is the server.
    public class NetworkBehaviour : MonoBehaviour
    {
        public virtual void OnStartServer() { }
    }

    public static class NetworkServer
    {
        /// <summary>Spawns the object on the server, which starts its NetworkBehaviours there.</summary>
        public static void Spawn(GameObject obj)
        {
            foreach (NetworkBehaviour b in obj.components.OfType<NetworkBehaviour>().ToList()) b.OnStartServer();
        }
    }
}
