// Stand-in for Unity's player loop and scene loading, written for this project; not Unity's code.
// PlayerLoop is not a Unity API: the host program and the tests drive the game with it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using UnityEngine.Advertisements;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<string> labels = new List<string>();
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static bool building, inFrame, pressPending;
        static int pendingScene = -1;
        internal static int frameCount;

        public static string ActiveScene { get; private set; }
        public static bool QuitRequested { get; internal set; }
        public static IReadOnlyList<GameObject> Objects => objects.AsReadOnly();
        public static IReadOnlyList<string> GuiLabels => labels.AsReadOnly();

        /// <summary>
        /// Build indexes follow registration order, not Unity's build settings; registering a name
        /// again replaces its builder in place.
        /// </summary>
        public static void RegisterScene(string name, Action build)
        {
            int i = scenes.FindIndex(s => s.Key == name);
            var entry = new KeyValuePair<string, Action>(name, build);
            if (i >= 0) scenes[i] = entry; else scenes.Add(entry);
        }

        public static void LoadScene(string name)
        {
            int i = scenes.FindIndex(s => s.Key == name);
            if (i < 0) throw new ArgumentException("Scene '" + name + "' is not registered.");
            LoadScene(i);
        }

        public static void LoadScene(int buildIndex)
        {
            if (buildIndex < 0 || buildIndex >= scenes.Count)
                throw new ArgumentException("Scene with build index " + buildIndex + " is not registered.");
            // Called during Step, the load waits until the frame ends; outside a frame it happens
            // at once, while Unity always loads on the next frame.
            if (inFrame) { pendingScene = buildIndex; return; }
            Unload();
            ActiveScene = scenes[buildIndex].Key;
            building = true;
            try { scenes[buildIndex].Value(); }
            finally { building = false; }
            foreach (var c in components.ToArray())
                if (!c.awoken && c.gameObject.activeInHierarchy) UpdateState(c);
        }

        public static void Step()
        {
            inFrame = true;
            frameCount++;
            Input.mouseDown = pressPending;
            pressPending = false;
            Time.now += Time.deltaTime;
            try
            {
                var snapshot = components.ToArray();
                foreach (var c in snapshot)
                    if (c.on && !c.started && !c.destroyed) { c.started = true; Send(c, "Start"); }
                // Exactly one FixedUpdate per Step, and no LateUpdate; Unity runs FixedUpdate zero
                // or more times per frame.
                Broadcast(snapshot, "FixedUpdate");
                Broadcast(snapshot, "Update");
                foreach (var co in coroutines.ToArray())
                    if (!co.done && Ready(co)) Advance(co);
                coroutines.RemoveAll(co => co.done);
                labels.Clear();
                // Sent once per Step, whereas Unity may call OnGUI several times per frame for
                // layout and repaint events.
                Broadcast(snapshot, "OnGUI");
            }
            finally
            {
                Input.mouseDown = false;
                inFrame = false;
            }
            if (pendingScene >= 0)
            {
                int s = pendingScene;
                pendingScene = -1;
                LoadScene(s);
            }
        }

        public static void Run(float seconds, bool realTime = false)
        {
            int frames = (int)Math.Round(seconds / 0.02);
            var clock = Stopwatch.StartNew();
            for (int i = 0; i < frames; i++)
            {
                Step();
                if (!realTime) continue;
                long wait = (i + 1) * 20L - clock.ElapsedMilliseconds;
                if (wait > 0) Thread.Sleep((int)wait);
            }
        }

        public static void PressMouse() => pressPending = true;

        public static void Reset()
        {
            Unload();
            scenes.Clear();
            ActiveScene = null;
            pendingScene = -1;
            building = inFrame = pressPending = false;
            Input.mouseDown = false;
            QuitRequested = false;
            labels.Clear();
            frameCount = 0;
            Time.now = 0;
            Time.timeScale = 1f;
            AudioListener.volume = 1f;
            Advertisement.ready = false;
            PlayerPrefs.Forget();
        }

        static void Unload()
        {
            // Every registered object is torn down; Unity keeps objects marked DontDestroyOnLoad
            // across loads.
            foreach (var c in components.ToArray())
                if (c.on && !c.destroyed) { c.on = false; Send(c, "OnDisable"); }
            foreach (var c in components.ToArray())
                if (c.awoken && !c.destroyed) Send(c, "OnDestroy");
            foreach (var co in coroutines) co.done = true;
            coroutines.Clear();
            foreach (var go in objects.ToArray())
            {
                go.destroyed = true;
                foreach (var c in go.components)
                {
                    c.destroyed = true;
                    if (c is MonoBehaviour mb) mb.routines.Clear();
                }
            }
            objects.Clear();
            components.Clear();
        }

        internal static void Register(GameObject go) => objects.Add(go);
        internal static void Register(Component c) => components.Add(c);

        static void Broadcast(Component[] snapshot, string message)
        {
            foreach (var c in snapshot)
                if (c.on && c.started && !c.destroyed) Send(c, message);
        }

        // Calls Awake once the object is active in the hierarchy, then OnEnable/OnDisable when the
        // component's live state (awake, enabled, active in hierarchy) changes.
        internal static void UpdateState(Component c)
        {
            if (building || c.destroyed) return;
            if (!c.awoken)
            {
                if (!c.gameObject.activeInHierarchy) return;
                c.awoken = true;
                Send(c, "Awake");
            }
            bool live = !c.destroyed && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled);
            if (live == c.on) return;
            c.on = live;
            Send(c, live ? "OnEnable" : "OnDisable");
        }

        // After an activation change of go: stops coroutines below it if it went inactive and
        // updates the lifecycle state of every component on it and its children.
        internal static void Refresh(GameObject go)
        {
            var all = new List<Component>();
            Collect(go.transform, all);
            foreach (var c in all)
            {
                if (c is MonoBehaviour mb && !c.gameObject.activeInHierarchy) mb.StopAllCoroutines();
                UpdateState(c);
            }
        }

        static void Collect(Transform t, List<Component> all)
        {
            foreach (var c in t.gameObject.components)
                if (!(c is Transform)) all.Add(c);
            foreach (var child in t.children.ToArray()) Collect(child, all);
        }

        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            var key = (type, name, args);
            if (methods.TryGetValue(key, out var found)) return found;
            for (Type t = type; found == null && t != null && t.Assembly != typeof(PlayerLoop).Assembly; t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == args) { found = m; break; }
            methods[key] = found;
            return found;
        }

        static void Send(Component c, string message)
        {
            var m = FindMethod(c.GetType(), message, 0);
            if (m == null) return;
            try
            {
                if (m.Invoke(c, null) is IEnumerator routine && c is MonoBehaviour mb) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException ?? e); }
        }

        static bool Ready(Coroutine co)
        {
            if (co.frame >= frameCount) return false;
            if (co.wait is WaitForSeconds w) return Time.now - co.since + 1e-4 >= w.seconds;
            if (co.wait is Coroutine inner) return inner.done;
            // Every other yielded value, null included, resumes on the next Step, so a yield that
            // Unity resumes later in the same frame still waits a whole Step here.
            return true;
        }

        // Runs the coroutine to its next yield and records what it waits for.
        internal static void Advance(Coroutine co)
        {
            object current;
            try
            {
                if (!co.routine.MoveNext()) { Finish(co); return; }
                current = co.routine.Current;
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                Finish(co);
                return;
            }
            if (co.done) return;
            co.frame = frameCount;
            co.since = Time.now;
            if (current is IEnumerator nested) current = co.owner.StartCoroutine(nested);
            co.wait = current;
        }

        internal static void Finish(Coroutine co)
        {
            co.done = true;
            co.owner.routines.Remove(co);
        }
    }
}
