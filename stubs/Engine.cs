// Stand-in for the Unity engine's player loop: the host side that the example and the tests
// drive. Not a Unity API. Each frame, in Unity's order: the scene that was asked for loads, input
// moves on, Photon's messages arrive, Start reaches components that have not started, physics
// moves bodies and reports contacts, mouse events, Update, invoked methods and coroutines,
// LateUpdate, then the destroys that are due.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Photon.Pun;

namespace UnityEngine
{
    public static class Engine
    {
        public const float step = 0.02f;
        /// <summary>What builds each scene, by build index; the host registers them.</summary>
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        /// <summary>The objects of the scene, prefabs left out.</summary>
        public static readonly List<GameObject> scene = new List<GameObject>();
        internal static int loading, pendingScene = -1;
        static double time;
        static readonly List<(Object obj, double at)> destroys = new List<(Object, double)>();
        static readonly List<Routine> routines = new List<Routine>();
        static List<Action> nextFrame = new List<Action>();
        static readonly HashSet<Collider2D> hovered = new HashSet<Collider2D>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double at;
        }

        /// <summary>An empty scene at time 0, with no scenes, prefabs or network state.</summary>
        public static void Reset()
        {
            foreach (GameObject g in scene.ToList()) DestroyNow(g);
            scenes.Clear();
            Resources.prefabs.Clear();
            destroys.Clear();
            routines.Clear();
            nextFrame.Clear();
            hovered.Clear();
            pendingScene = -1;
            time = 0;
            Input.Reset();
            PhotonNetwork.Reset();
        }

        /// <summary>Runs as many frames as fit in the seconds.</summary>
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / step); i > 0; i--) Step();
        }

        public static void Step()
        {
            if (pendingScene >= 0) LoadScene();
            Input.NextFrame();
            List<Action> due = nextFrame;
            nextFrame = new List<Action>();
            foreach (Action action in due) Guard(action, "a network message");

            GameObject[] objects = scene.ToArray();
            foreach (Behaviour b in Behaviours(objects).Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            Physics(objects);
            MouseEvents(objects);
            foreach (Behaviour b in Behaviours(objects).Where(b => b.started)) Send(b, "Update");
            foreach (Routine r in routines.ToList())
            {
                if (!r.owner.alive) routines.Remove(r);
                else if (time + 1e-6 >= r.at) Advance(r);
            }
            foreach (Behaviour b in Behaviours(objects).Where(b => b.started)) Send(b, "LateUpdate");
            foreach (var d in destroys.Where(d => d.at <= time + 1e-6).ToList())
            {
                destroys.Remove(d);
                if (d.obj is GameObject g) DestroyNow(g);
                else d.obj.destroyed = true;
            }
            time += step;
        }

        /// <summary>The enabled behaviours of the live, active objects, looked up as the frame reaches them.</summary>
        static IEnumerable<Behaviour> Behaviours(GameObject[] objects) =>
            objects.Where(g => g.alive && g.activeSelf).SelectMany(g => g.components.ToList()).OfType<Behaviour>().Where(b => b.alive && b.enabled);

        static void Physics(GameObject[] objects)
        {
            foreach (GameObject g in objects.Where(g => g.alive))
            {
                Rigidbody2D body = g.GetComponent<Rigidbody2D>();
                if (body != null) g.transform.position += (Vector3)body.velocity * step;
            }
            List<CircleCollider2D> colliders = Colliders(objects).ToList();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    CircleCollider2D a = colliders[i], b = colliders[j];
                    if (!a.alive || !b.alive || Distance(a.transform.position, b.transform.position) > a.radius + b.radius) continue;
                    Send(a.gameObject, "OnCollisionStay2D", new Collision2D { collider = b, gameObject = b.gameObject });
                    Send(b.gameObject, "OnCollisionStay2D", new Collision2D { collider = a, gameObject = a.gameObject });
                }
        }

        static IEnumerable<CircleCollider2D> Colliders(GameObject[] objects) =>
            objects.Where(g => g.alive && g.activeSelf).Select(g => g.GetComponent<CircleCollider2D>()).Where(c => c != null && c.enabled);

        static float Distance(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y).magnitude;

        /// <summary>OnMouseOver each frame while the mouse's world point lies on a collider, OnMouseExit when it leaves.</summary>
        static void MouseEvents(GameObject[] objects)
        {
            Camera camera = Camera.main;
            if (camera == null) return;
            Vector3 point = camera.ScreenToWorldPoint(Input.mousePosition);
            foreach (CircleCollider2D c in Colliders(objects))
            {
                if (Distance(point, c.transform.position) <= c.radius)
                {
                    hovered.Add(c);
                    Send(c.gameObject, "OnMouseOver");
                }
                else if (hovered.Remove(c)) Send(c.gameObject, "OnMouseExit");
            }
        }

        static void LoadScene()
        {
            int index = pendingScene;
            pendingScene = -1;
            foreach (GameObject g in scene.Where(g => !g.keep).ToList()) DestroyNow(g);
            hovered.Clear();
            loading++;
            try { scenes[index](); }
            finally { loading--; }
            foreach (GameObject g in scene.ToList()) Wake(g);
        }

        /// <summary>Awake reaches each component of the object that has not woken yet.</summary>
        internal static void Wake(GameObject g)
        {
            foreach (Component c in g.components.ToList().Where(c => !c.awake))
            {
                c.awake = true;
                Send(c, "Awake");
            }
        }

        internal static void DestroyLater(Object obj, float delay) => destroys.Add((obj, time + delay));

        static void DestroyNow(GameObject g)
        {
            g.destroyed = true;
            scene.Remove(g);
        }

        internal static void NextFrame(Action action) => nextFrame.Add(action);

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Advance(r);
        }

        static void Advance(Routine r)
        {
            bool more = false;
            Guard(() => more = r.body.MoveNext(), r.owner.GetType().Name + " coroutine");
            if (!more) routines.Remove(r);
            // null waits for the next frame.
            else r.at = time + (r.body.Current is WaitForSeconds w ? w.seconds : step / 2);
        }

        static void Send(GameObject g, string message, object argument = null)
        {
            foreach (Component c in g.components.ToList()) Send(c, message, argument);
        }

        /// <summary>Calls the component's method of that name, private or public, as Unity's messages do.</summary>
        internal static void Send(Component c, string message, object argument = null)
        {
            Type type = c.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
                messages[(type, message)] = method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null || !c.alive) return;
            object[] args = method.GetParameters().Length == 0 ? null : new[] { argument };
            Guard(() => method.Invoke(c, args), type.Name + "." + message);
        }

        /// <summary>As in Unity, an exception is logged and the frame goes on.</summary>
        static void Guard(Action action, string where)
        {
            try { action(); }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Console.WriteLine($"{e.GetType().Name} in {where}: {e.Message}");
            }
        }
    }
}
