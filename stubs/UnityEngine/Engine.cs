// A plain stand-in for the Unity engine: Engine is its own class, not Unity's, and does the
// engine's part around the scripts (frames, contacts, coroutines and scenes).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static bool quit;
        public static int frame;
        internal static List<GameObject> scene = new List<GameObject>();
        internal static HashSet<string> held = new HashSet<string>();
        internal static HashSet<string> heldBefore = new HashSet<string>();
        internal static string load;
        static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();
        static List<Routine> routines = new List<Routine>();

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float wait;
            public int frame;
        }

        /// <summary>
        /// Runs one frame of 0.02 s of game time with these buttons held.
        /// </summary>
        public static void Frame(params string[] buttons)
        {
            frame++;
            heldBefore = held;
            held = new HashSet<string>(buttons);
            List<MonoBehaviour> fresh = Behaviours().Where(b => !b.started && b.gameObject.activeSelf).ToList();
            fresh.ForEach(b => b.started = true);
            // Awake runs here in the first frame after the behaviour is added, right before its
            // Start, while Unity calls Awake as soon as a component is added to an active object.
            fresh.ForEach(b => Call(b, "Awake"));
            fresh.ForEach(b => Call(b, "Start"));
            if (Time.timeScale != 0)
            {
                Behaviours().ForEach(b => Call(b, "FixedUpdate"));
                Contacts();
            }
            Behaviours().ForEach(b => Call(b, "Update"));
            foreach (Routine routine in routines.ToList())
            {
                // Only a destroyed owner ends a coroutine here, so one whose object is switched
                // off keeps running, while Unity stops coroutines when their object is
                // deactivated.
                if (routine.owner == null)
                {
                    routines.Remove(routine);
                }
                else if (routine.frame != frame)
                {
                    routine.wait -= Time.deltaTime;
                    if (routine.wait <= 0)
                    {
                        Resume(routine);
                    }
                }
            }
            if (load != null)
            {
                string name = load;
                load = null;
                Log("load " + name);
                scene.Where(g => !g.kept).ToList().ForEach(Object.Destroy);
                scenes[name]();
            }
        }

        /// <summary>
        /// Sets a serialized field by name, as a scene file does.
        /// </summary>
        public static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        }

        /// <summary>
        /// Takes an object out of the scene, for Instantiate to copy.
        /// </summary>
        public static void Prefab(GameObject gameObject)
        {
            scene.Remove(gameObject);
        }

        /// <summary>
        /// Destroys every object, kept ones too, and sets time, input and quit back.
        /// </summary>
        public static void Reset()
        {
            scene.ToList().ForEach(Object.Destroy);
            frame = 0;
            quit = false;
            load = null;
            Time.timeScale = 1;
            held.Clear();
            touching.Clear();
            routines.Clear();
        }

        internal static void Log(string message)
        {
            Console.WriteLine(frame + " " + message);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Resume(routine);
        }

        static void Resume(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            // WaitForSeconds counts scaled time; 0 or null waits one frame.
            routine.wait = routine.body.Current is WaitForSeconds wait ? wait.seconds : 0;
            routine.frame = frame;
        }

        static List<MonoBehaviour> Behaviours()
        {
            return scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        // Calls a message on a behaviour by name, private methods included.
        static void Call(MonoBehaviour behaviour, string message, params object[] args)
        {
            if (behaviour != null && behaviour.gameObject.activeSelf)
            {
                MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                method?.Invoke(behaviour, args);
            }
        }

        // Two active objects with colliders touch while their 1 x 1 boxes overlap.
        static void Contacts()
        {
            List<GameObject> bodies = scene.Where(g => g.activeSelf && g.GetComponent<Collider2D>() != null).ToList();
            HashSet<(GameObject, GameObject)> now = new HashSet<(GameObject, GameObject)>();
            for (int i = 0; i < bodies.Count; i++)
            {
                for (int j = i + 1; j < bodies.Count; j++)
                {
                    Vector3 a = bodies[i].transform.position, b = bodies[j].transform.position;
                    // Every collider counts as a 1 x 1 box at its position, whatever its kind or
                    // size, and no Rigidbody2D is needed, unlike Unity's physics.
                    if (Math.Abs(a.x - b.x) < 1 && Math.Abs(a.y - b.y) < 1)
                    {
                        now.Add((bodies[i], bodies[j]));
                    }
                }
            }
            HashSet<(GameObject, GameObject)> before = touching;
            touching = now;
            now.Except(before).ToList().ForEach(p => Touch(p.Item1, p.Item2, "Enter"));
            before.Except(now).ToList().ForEach(p => Touch(p.Item1, p.Item2, "Exit"));
        }

        static void Touch(GameObject a, GameObject b, string phase)
        {
            Collider2D colliderA = a.GetComponent<Collider2D>(), colliderB = b.GetComponent<Collider2D>();
            if (!colliderA.isTrigger && !colliderB.isTrigger)
            {
                Send(a, "OnCollision" + phase + "2D", new Collision2D { gameObject = b });
                Send(b, "OnCollision" + phase + "2D", new Collision2D { gameObject = a });
            }
            else if (phase == "Enter")
            {
                // Triggers get only this Enter message here, while Unity also sends
                // OnTriggerExit2D when they part.
                Send(a, "OnTriggerEnter2D", colliderB);
                Send(b, "OnTriggerEnter2D", colliderA);
            }
        }

        static void Send(GameObject target, string message, object arg)
        {
            target.components.OfType<MonoBehaviour>().ToList().ForEach(b => Call(b, message, arg));
        }
    }
}
