// Stand-in for the Unity engine (not the engine itself): the loaded scene and its frame loop, which
// the host drives. Callbacks, coroutines, scaled time, fixed steps and trigger overlaps work as
// Unity does them for what the game's scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        const float FixedStep = 0.02f;

        /// <summary>Set by the host: builds scene n's objects and wires their fields.</summary>
        public static Action<int> sceneBuilder;
        /// <summary>The live objects of the loaded scene; an asset taken out of it is not live, and a
        /// destroyed object leaves it.</summary>
        public static readonly List<GameObject> objects = new List<GameObject>();

        class Routine { public MonoBehaviour owner; public IEnumerator body; public int frame; public float time; }

        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<GameObject, float> doomed = new Dictionary<GameObject, float>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static bool building;
        static int frame;
        static double fixedTime;
        static string lastError;
        internal static int pendingLevel = -1;

        /// <summary>Drops the scene's objects, builds scene n, and runs Awake and Start on it.</summary>
        public static void LoadScene(int level)
        {
            foreach (var gameObject in objects) gameObject.destroyed = true;
            objects.Clear();
            routines.Clear();
            doomed.Clear();
            touching.Clear();
            pendingLevel = -1;
            lastError = null;
            Application.loadedLevel = level;
            building = true;
            sceneBuilder(level);
            building = false;
            foreach (var gameObject in objects.ToArray()) Awake(gameObject);
            StartAll();
            Settle();
        }

        /// <summary>One frame of 1/60 s: Start, the fixed steps due with their triggers, Update,
        /// then the coroutines.</summary>
        public static void RunFrame()
        {
            frame++;
            Time.deltaTime = Time.timeScale / 60f;
            Time.time += Time.deltaTime;
            StartAll();
            for (fixedTime += Time.deltaTime; fixedTime >= FixedStep; fixedTime -= FixedStep)
            {
                Broadcast("FixedUpdate");
                Triggers();
                Settle();
            }
            Broadcast("Update");
            Settle();
            foreach (var routine in routines.ToArray())
            {
                if (routine.owner.gameObject.destroyed) routines.Remove(routine);
                else if (frame >= routine.frame && Time.time >= routine.time) Step(routine);
            }
            Settle();
        }

        /// <summary>A call from the host, such as a button press; a scene load it asks for
        /// happens at its end.</summary>
        public static void Call(Action action)
        {
            try { action(); }
            catch (Exception e) { Report(e); }
            Settle();
        }

        internal static IEnumerable<Component> Live() =>
            objects.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<Component>());

        internal static void Awake(GameObject gameObject)
        {
            if (building || !gameObject.activeSelf || !objects.Contains(gameObject)) return;
            foreach (var script in gameObject.GetComponents<MonoBehaviour>().Where(s => !s.awoken))
            {
                script.awoken = true;
                Send(script, "Awake");
            }
        }

        internal static void Destroy(GameObject gameObject, float delay)
        {
            float due = Time.time + delay;
            doomed[gameObject] = doomed.TryGetValue(gameObject, out var earlier) ? Math.Min(earlier, due) : due;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) =>
            Step(new Routine { owner = owner, body = body });

        /// <summary>Calls a script's method by reflection; what it throws goes to standard error
        /// and the frame goes on.</summary>
        internal static void Send(MonoBehaviour script, string method, object arg = null)
        {
            var found = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (found == null) return;
            try { found.Invoke(script, found.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (Exception e) { Report(e); }
        }

        static void Report(Exception e)
        {
            if (e is TargetInvocationException) e = e.InnerException;
            // The same error repeated frame after frame is written once, as Unity's console collapses it.
            string text = e.GetType().Name + ": " + e.Message;
            if (text != lastError) Console.Error.WriteLine(lastError = text);
        }

        static void StartAll()
        {
            foreach (var script in Live().OfType<MonoBehaviour>().Where(s => !s.started).ToArray())
            {
                script.started = true;
                Send(script, "Start");
            }
        }

        static void Broadcast(string method)
        {
            foreach (var script in Live().OfType<MonoBehaviour>().ToArray())
                if (script.started && script.enabled && script.gameObject.activeSelf)
                    Send(script, method);
        }

        static void Step(Routine routine)
        {
            routines.Remove(routine);
            try
            {
                if (!routine.body.MoveNext()) return;
            }
            catch (Exception e)
            {
                Report(e);
                return;
            }
            routine.frame = frame + 1;
            routine.time = routine.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
            routines.Add(routine);
        }

        /// <summary>Sends OnTriggerEnter to both objects of each pair of colliders that has just
        /// begun to overlap.</summary>
        static void Triggers()
        {
            var colliders = Live().OfType<Collider>().ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if ((a.transform.position - b.transform.position).magnitude > a.Reach + b.Reach) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    a.gameObject.SendMessage("OnTriggerEnter", b);
                    b.gameObject.SendMessage("OnTriggerEnter", a);
                }
            touching = now;
        }

        static void Settle()
        {
            foreach (var gameObject in doomed.Where(d => d.Value <= Time.time).Select(d => d.Key).ToList())
            {
                doomed.Remove(gameObject);
                gameObject.destroyed = true;
                objects.Remove(gameObject);
            }
            if (pendingLevel >= 0) LoadScene(pendingLevel);
        }
    }
}
