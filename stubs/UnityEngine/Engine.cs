// Stand-in for the Unity player: messages, scene loading, the frame loop, coroutines and box contacts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's handle on the engine: scene builders, frames and a reset for tests.
    /// </summary>
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static string Scene { get; private set; }

        internal static bool building;
        internal static string pendingScene;
        internal static AsyncOperation pendingLoad;
        private static int frame;
        private static readonly List<Routine> routines = new List<Routine>();
        private static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float wait;
            public int frame;
        }

        public static void Run(float seconds)
        {
            for (int i = Mathf.RoundToInt(seconds / FrameTime); i > 0; i--)
                Frame();
        }

        /// <summary>
        /// Each frame runs exactly one FixedUpdate, with the same scaled step as Update. Unity
        /// instead runs FixedUpdate zero or more times a frame on its own fixed timestep.
        /// </summary>
        public static void Frame()
        {
            frame++;
            Time.deltaTime = FrameTime * Time.timeScale;
            foreach (Component c in Live())
            {
                if (c.live && !c.started)
                {
                    c.started = true;
                    Send(c, "Start");
                }
            }
            Broadcast("FixedUpdate");
            Physics();
            Broadcast("Update");
            foreach (Routine r in routines.ToList())
            {
                if (r.frame != frame && routines.Contains(r) && (r.wait -= Time.deltaTime) <= 1e-4f)
                    Step(r);
            }
            Broadcast("LateUpdate");
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                Load(scene);
                pendingLoad.isDone = true;
            }
        }

        /// <summary>
        /// Destroys every object not kept, builds the scene, then wakes what it made.
        /// </summary>
        internal static void Load(string scene)
        {
            foreach (GameObject g in GameObject.all.Where(g => g.transform.parent == null && !g.kept).ToList())
                g.Destroy();
            Scene = scene;
            building = true;
            Scenes[scene]();
            building = false;
            foreach (GameObject g in GameObject.all.Where(g => g.transform.parent == null).ToList())
                Refresh(g);
        }

        public static void Reset()
        {
            foreach (GameObject g in GameObject.all.Where(g => g.transform.parent == null).ToList())
                g.Destroy();
            routines.Clear();
            contacts.Clear();
            pendingScene = null;
            Scene = null;
            Time.timeScale = 1;
        }

        /// <summary>
        /// Sends Awake and OnEnable to components that became active, OnDisable to those that did not
        /// stay so, and stops the coroutines of the latter.
        /// </summary>
        internal static void Refresh(GameObject root)
        {
            foreach (GameObject g in root.Subtree())
            {
                foreach (Component c in g.components.ToList())
                {
                    bool on = !building && g.activeInHierarchy;
                    if (on == c.live)
                        continue;
                    c.live = on;
                    if (on)
                    {
                        if (!c.awoken)
                        {
                            c.awoken = true;
                            Send(c, "Awake");
                        }
                        Send(c, "OnEnable");
                    }
                    else
                    {
                        routines.RemoveAll(r => ReferenceEquals(r.owner, c));
                        Send(c, "OnDisable");
                    }
                }
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, body = body, frame = frame };
            routines.Add(r);
            Step(r);
        }

        private static void Step(Routine r)
        {
            bool more = false;
            Guard(() => more = r.body.MoveNext());
            if (more)
                r.wait = r.body.Current is WaitForSeconds w ? w.seconds : 0;
            else
                routines.Remove(r);
        }

        internal static void SendTo(GameObject g, string name, params object[] args)
        {
            foreach (Component c in g.components.ToList())
            {
                if (c.live)
                    Send(c, name, args);
            }
        }

        /// <summary>
        /// Calls the method of that name, public or not, declared in the class or a base class.
        /// </summary>
        private static void Send(Component c, string name, params object[] args)
        {
            var key = (c.GetType(), name, args.Length);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = key.Item1; method == null && t != null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                }
                methods[key] = method;
            }
            if (method != null)
                Guard(() => method.Invoke(c, args));
        }

        /// <summary>
        /// Runs script code; an exception is logged as Unity logs it and the frame goes on.
        /// </summary>
        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null)
                    e = e.InnerException;
                // Only the exception's type, its message and the first line of its stack trace
                // reach standard output, whereas Unity logs the exception as an error with the
                // full stack trace.
                Debug.Log(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace?.Split('\n')[0]);
            }
        }

        private static List<Component> Live()
        {
            return GameObject.all.ToList().SelectMany(g => g.components).Where(c => c.live).ToList();
        }

        private static void Broadcast(string name)
        {
            foreach (Component c in Live())
            {
                if (c.live && c.started)
                    Send(c, name);
            }
        }

        /// <summary>
        /// Pairs of boxes that begin to overlap this frame enter contact.
        /// </summary>
        private static void Physics()
        {
            // Only the start of an overlap is reported, with no Stay or Exit messages. Any two
            // boxes can meet, even with no Rigidbody2D on either, which Unity 2D physics requires
            // for contacts.
            List<Collider2D> boxes = Live().OfType<Collider2D>().ToList();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    Collider2D a = boxes[i], b = boxes[j];
                    Vector3 pa = a.transform.position, pb = b.transform.position;
                    if (Math.Abs(pa.x - pb.x) * 2 < a.size.x + b.size.x && Math.Abs(pa.y - pb.y) * 2 < a.size.y + b.size.y
                        && !Under(a.transform, b.transform) && !Under(b.transform, a.transform))
                        now.Add((a, b));
                }
            }
            List<(Collider2D, Collider2D)> entering = now.Where(p => !contacts.Contains(p)).ToList();
            contacts = now;
            foreach ((Collider2D a, Collider2D b) in entering)
            {
                if (a.isTrigger || b.isTrigger)
                {
                    SendTo(a.gameObject, "OnTriggerEnter2D", b);
                    SendTo(b.gameObject, "OnTriggerEnter2D", a);
                }
                else
                {
                    SendTo(a.gameObject, "OnCollisionEnter2D", new Collision2D(b.gameObject));
                    SendTo(b.gameObject, "OnCollisionEnter2D", new Collision2D(a.gameObject));
                }
            }
        }

        private static bool Under(Transform t, Transform ancestor)
        {
            for (; t != null; t = t.parent)
            {
                if (ReferenceEquals(t, ancestor))
                    return true;
            }
            return false;
        }
    }
}
