// Stand-in for the Unity engine (not rebuilt): the part the host program drives. The host
// registers scenes and assets, then calls Frame once for each frame of 1/60 s: Start, physics
// steps of 0.02 s (FixedUpdate, movement, trigger messages), Update, coroutines, LateUpdate, then
// destroys and a pending scene load.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1 / 60f, FixedTime = 0.02f;
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static readonly HashSet<KeyCode> Keys = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, Object[]> Assets = new Dictionary<string, Object[]>();
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<(Object obj, float at)> Doomed = new List<(Object, float)>();
        internal static string PendingLevel;

        static readonly List<Routine> Routines = new List<Routine>();
        static readonly List<MonoBehaviour> Sleeping = new List<MonoBehaviour>();
        static readonly Dictionary<(Type, string), MethodInfo> Messages = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider2D, Collider2D)> Touching = new HashSet<(Collider2D, Collider2D)>();
        static int Building, FrameCount;
        static float PhysicsTime;

        class Routine
        {
            public MonoBehaviour Owner;
            public IEnumerator Steps;
            public float At;
            public int Frame;
        }

        public static void Register(string path, params Object[] assets) => Assets[path] = assets;

        // A prefab: not in the scene; Instantiate builds a fresh copy with the given code.
        public static GameObject Prefab(string name, Func<GameObject> build)
        {
            GameObject prefab = new GameObject(name);
            Objects.Remove(prefab);
            prefab.build = build;
            return prefab;
        }

        // Objects made inside build get Awake only once all of them exist.
        internal static T Build<T>(Func<T> build)
        {
            Building++;
            try { return build(); }
            finally
            {
                if (--Building == 0)
                {
                    MonoBehaviour[] waking = Sleeping.ToArray();
                    Sleeping.Clear();
                    foreach (MonoBehaviour behaviour in waking) if (behaviour && behaviour.gameObject.activeInHierarchy) Wake(behaviour);
                }
            }
        }

        internal static void Awake(MonoBehaviour behaviour)
        {
            if (Building > 0) Sleeping.Add(behaviour);
            else if (behaviour.gameObject.activeInHierarchy) Wake(behaviour);
        }

        static void Wake(MonoBehaviour behaviour)
        {
            if (behaviour.awoken) return;
            behaviour.awoken = true;
            Send(behaviour, "Awake");
        }

        static void Send(Component part, string message, object argument = null)
        {
            if (!Messages.TryGetValue((part.GetType(), message), out MethodInfo method))
                Messages[(part.GetType(), message)] = method = part.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // An exception from a message method passes straight out of Frame and ends the rest of
            // that frame, unlike Unity, which logs an exception from a script callback and goes on
            // with the other scripts.
            method?.Invoke(part, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { argument }, null);
        }

        static MonoBehaviour[] Behaviours() => Objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();

        static void Call(string message)
        {
            foreach (MonoBehaviour behaviour in Behaviours())
                if (behaviour && behaviour.started && behaviour.enabled && behaviour.gameObject.activeInHierarchy) Send(behaviour, message);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            Routine routine = new Routine { Owner = owner, Steps = steps };
            if (Advance(routine)) Routines.Add(routine);
        }

        // WaitForSeconds waits in scaled time; anything else yielded waits one frame.
        static bool Advance(Routine routine)
        {
            if (!routine.Steps.MoveNext()) return false;
            routine.At = Time.time + (routine.Steps.Current is WaitForSeconds wait ? wait.seconds : 0);
            routine.Frame = FrameCount;
            return true;
        }

        public static void Frame()
        {
            FrameCount++;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.realtimeSinceStartup += FrameTime;

            // Start, in the order the objects were made, also for objects made by a Start.
            for (bool again = true; again;)
            {
                again = false;
                foreach (MonoBehaviour behaviour in Behaviours())
                {
                    if (!behaviour || behaviour.started || !behaviour.enabled || !behaviour.gameObject.activeInHierarchy) continue;
                    Wake(behaviour);
                    behaviour.started = again = true;
                    Send(behaviour, "Start");
                }
            }

            float frameTime = Time.deltaTime;
            Time.deltaTime = FixedTime;
            for (PhysicsTime += frameTime; PhysicsTime >= FixedTime; PhysicsTime -= FixedTime) Physics();
            Time.deltaTime = frameTime;

            Call("Update");
            foreach (Routine routine in Routines.ToArray())
            {
                bool alive = routine.Owner && routine.Owner.gameObject.activeInHierarchy;
                if (!alive || (routine.Frame < FrameCount && Time.time >= routine.At && !Advance(routine))) Routines.Remove(routine);
            }
            Call("LateUpdate");

            foreach (var doomed in Doomed.ToArray())
            {
                if (doomed.at > Time.time) continue;
                Doomed.Remove(doomed);
                Kill(doomed.obj);
            }
            if (PendingLevel != null) Load();
        }

        static void Physics()
        {
            Call("FixedUpdate");
            // Bodies move by velocity alone, with no gravity and no push-back from colliders,
            // unlike a dynamic Rigidbody2D in Unity, which falls under gravity by default and is
            // stopped by solid colliders.
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>()) body.transform.position += (Vector3)(body.velocity * FixedTime);

            // Trigger messages between overlapping circles, where one side has a Rigidbody2D.
            Collider2D[] colliders = Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled).ToArray();
            bool[] moving = colliders.Select(c => c.GetComponent<Rigidbody2D>() != null).ToArray();
            HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (!(moving[i] || moving[j]) || a.gameObject == b.gameObject) continue;
                    if (Vector2.Distance(a.transform.position, b.transform.position) >= a.Radius + b.Radius) continue;
                    touching.Add((a, b));
                    // No check is made that either collider is a trigger, so every overlapping
                    // pair gets trigger messages, while Unity sends them only when at least one of
                    // the two is a trigger and sends collision messages otherwise.
                    Tell(a, b, Touching.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
                }
            }
            foreach (var (a, b) in Touching) if (!touching.Contains((a, b)) && a && b) Tell(a, b, "OnTriggerExit2D");
            Touching = touching;
        }

        static void Tell(Collider2D a, Collider2D b, string message)
        {
            foreach (MonoBehaviour behaviour in a.gameObject.components.OfType<MonoBehaviour>().ToArray()) Send(behaviour, message, b);
            foreach (MonoBehaviour behaviour in b.gameObject.components.OfType<MonoBehaviour>().ToArray()) Send(behaviour, message, a);
        }

        static void Kill(Object obj)
        {
            if (!obj) return;
            // Destroyed behaviours get no OnDestroy message here, unlike Unity, which calls
            // OnDestroy on them.
            obj.dead = true;
            if (obj is Component part)
            {
                part.gameObject.components.Remove(part);
                return;
            }
            GameObject dying = (GameObject)obj;
            foreach (Transform child in dying.transform.children.ToArray()) Kill(child.gameObject);
            foreach (Component each in dying.components) each.dead = true;
            dying.transform.parent?.children.Remove(dying.transform);
            Objects.Remove(dying);
        }

        // Every object not kept by DontDestroyOnLoad goes; the named scene is built.
        static void Load()
        {
            string level = PendingLevel;
            PendingLevel = null;
            foreach (GameObject o in Objects.ToArray())
            {
                Transform root = o.transform;
                while (root.parent != null) root = root.parent;
                if (!root.gameObject.kept) Kill(o);
            }
            Application.loadedLevelName = level;
            Build(() => { Scenes[level](); return 0; });
        }

        // Back to an empty world, kept objects and sign-in included (for tests).
        public static void Reset()
        {
            foreach (GameObject o in Objects.ToArray()) Kill(o);
            Routines.Clear();
            Doomed.Clear();
            Touching.Clear();
            Keys.Clear();
            PendingLevel = null;
            Time.timeScale = 1;
            Social.Active = new Social.SignedOut();
        }
    }
}
