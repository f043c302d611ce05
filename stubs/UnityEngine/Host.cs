// Stand-in for the Unity engine: what the host (the example or a test) needs to play the engine's part.
// It registers and loads scenes, steps frames, and feeds touches and keys. Not engine API the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine.SceneManagement
{
    public static class SceneHost
    {
        internal class Invoke { public MonoBehaviour owner; public string method; public float at, every; }
        class Routine { public MonoBehaviour owner; public IEnumerator body; public Coroutine handle = new Coroutine(); public float until; public bool endOfFrame; public Coroutine waitFor; public int frame; }

        /// <summary>
        /// Every frame lasts exactly 1/60 s of scaled time here, unlike Unity, where deltaTime
        /// follows the real time between frames.
        /// </summary>
        const float FrameTime = 1 / 60f, FixedTime = 0.02f;
        static readonly Dictionary<string, (string name, Action build)> scenes = new Dictionary<string, (string, Action)>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal static readonly List<Invoke> invokes = new List<Invoke>();
        internal static string pending;
        static int frame, building;
        static float fixedClock;

        public static bool quit { get; internal set; }
        public static IEnumerable<string> GuiLog => GUI.drawn;
        public static IEnumerable<string> Prefs => PlayerPrefs.Lines();

        public static void Register(string scene, Action build) => scenes[scene] = (scene, build);
        public static void RegisterAsset(Object asset) => Resources.assets[asset.name] = asset;
        public static void RegisterPrefab(string name, Func<GameObject> build) => Resources.assets[name] = new Prefab { name = name, build = build };

        // Starts afresh: no objects, time 0, and the saved preferences read from the given file (none if null).
        public static void Reset(string prefsFile)
        {
            foreach (var go in live) { go.destroyed = true; go.components.ForEach(c => c.destroyed = true); }
            live.Clear(); routines.Clear(); invokes.Clear(); Physics.Reset(); GUI.drawn.Clear(); HostInput.Reset();
            pending = null; quit = false; frame = 0; fixedClock = 0;
            Time.time = 0; Time.deltaTime = 0; Time.timeScale = 1; AudioListener.volume = 1;
            Application.loadedLevelName = "";
            PlayerPrefs.Open(prefsFile);
        }

        public static void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }

        // One frame of 1/60 s: a pending scene load, Start, FixedUpdate and physics, pointer messages, Update,
        // invokes and coroutines, OnGUI, then end-of-frame coroutines.
        public static void Frame()
        {
            frame++;
            if (pending != null) LoadPending();
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            HostInput.BeginFrame();
            RunStarts();
            for (fixedClock += Time.deltaTime; fixedClock >= FixedTime - 1e-5f; fixedClock -= FixedTime)
            {
                float delta = Time.deltaTime;
                Time.deltaTime = FixedTime;
                Each("FixedUpdate");
                Physics.Step(FixedTime);
                Time.deltaTime = delta;
            }
            HostInput.PointerEvents();
            RunStarts();
            Each("Update");
            RunInvokes();
            RunRoutines(false);
            GUI.drawn.Clear();
            GUI.matrix = Matrix4x4.identity;
            // No LateUpdate is sent in this stub, whereas Unity calls it after Update, invokes and
            // coroutines.
            Each("OnGUI");
            RunRoutines(true);
        }

        static void LoadPending()
        {
            string name = pending;
            pending = null;
            if (!scenes.TryGetValue(name, out var scene)) { Debug.LogError("no scene named " + name); return; }
            foreach (var go in live.Where(g => g.transform.parent == null && !g.kept).ToList()) Destroy(go);
            Application.loadedLevelName = scene.name;
            Debug.Log("[scene] " + scene.name);
            Build(() => { scene.build(); return null; });
        }

        // Creates objects; their scripts wake only once all of them are there and set up.
        internal static GameObject Build(Func<GameObject> build)
        {
            int first = live.Count;
            GameObject root;
            building++;
            try { root = build(); }
            finally { building--; }
            Wake(live.Skip(first).ToList());
            return root;
        }

        internal static void Wake(IEnumerable<GameObject> objects, bool enableAgain = false)
        {
            if (building > 0) return;
            foreach (var go in objects.ToList())
                foreach (var script in go.components.OfType<MonoBehaviour>().ToList())
                {
                    if (!go.activeInHierarchy) break;
                    if (!script.awoken) { script.awoken = true; Send(script, "Awake"); }
                    else if (!enableAgain) continue;
                    if (script.enabled && go.activeInHierarchy) Send(script, "OnEnable");
                }
        }

        internal static void Sleep(List<GameObject> objects)
        {
            foreach (var script in objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
                if (script.awoken && script.enabled) Send(script, "OnDisable");
            routines.RemoveAll(r => objects.Contains(r.owner.gameObject));
        }

        /// <summary>
        /// Objects leave the scene at once here, whereas Unity delays destruction until after the
        /// current Update loop.
        /// </summary>
        internal static void Destroy(GameObject root)
        {
            var tree = root.transform.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToList();
            // Only OnDisable is sent; Unity also sends OnDestroy to each script of a destroyed
            // object.
            Sleep(tree.Where(g => g.activeInHierarchy).ToList());
            root.transform.parent?.children.Remove(root.transform);
            foreach (var go in tree) { go.destroyed = true; go.components.ForEach(c => c.destroyed = true); live.Remove(go); }
        }

        static IEnumerable<MonoBehaviour> Scripts() => live.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>().ToList());

        static void RunStarts()
        {
            bool Due(MonoBehaviour s) => s.awoken && !s.started && s.enabled && !s.destroyed && s.gameObject.activeInHierarchy;
            List<MonoBehaviour> due;
            while ((due = Scripts().Where(Due).ToList()).Count > 0)
                foreach (var s in due.Where(Due)) { s.started = true; Send(s, "Start"); }
        }

        static void Each(string message)
        {
            foreach (var s in Scripts())
                if (s.started && s.enabled && !s.destroyed && s.gameObject.activeInHierarchy) Send(s, message);
        }

        static void RunInvokes()
        {
            foreach (var call in invokes.ToList())
            {
                if (!call.owner) { invokes.Remove(call); continue; }
                for (; call.owner && call.owner.gameObject.activeInHierarchy && Time.time >= call.at; call.at += call.every) Send(call.owner, call.method);
            }
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            for (var t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name);
            return methods[(type, name)] = found;
        }

        // Calls a message method if the script has one; as in the engine, an exception is logged and play goes on.
        internal static void Send(MonoBehaviour script, string message, object argument = null)
        {
            var m = Method(script.GetType(), message);
            if (m == null) return;
            try { m.Invoke(script, m.GetParameters().Length == 0 ? null : new[] { argument }); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        static void Report(Exception e) =>
            Debug.LogError($"{e.GetType().Name}: {e.Message} {e.StackTrace?.Split('\n').FirstOrDefault()?.Trim()}");

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
            return r.handle;
        }

        static void Step(Routine r)
        {
            bool more;
            try { more = r.body.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more) { r.handle.done = true; routines.Remove(r); return; }
            r.until = 0; r.endOfFrame = false; r.waitFor = null; r.frame = frame;
            switch (r.body.Current)
            {
                case WaitForSeconds w: r.until = Time.time + w.seconds; break;
                case WaitForEndOfFrame _: r.endOfFrame = true; break;
                case Coroutine c: r.waitFor = c; break;
                case IEnumerator nested: r.waitFor = StartRoutine(r.owner, nested); break;
            }
        }

        static void RunRoutines(bool endOfFrame)
        {
            foreach (var r in routines.ToList())
            {
                if (!routines.Contains(r) || r.endOfFrame != endOfFrame) continue;
                if (!r.owner || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
                if ((endOfFrame || r.frame < frame) && Time.time >= r.until && (r.waitFor == null || r.waitFor.done)) Step(r);
            }
        }

        // Where a tap on the named active object lands: the centre of its GUITexture, or of its collider
        // (else its position) as Camera.main sees it; null when there is no such object.
        public static Vector2? ScreenPointOf(string name)
        {
            var go = GameObject.Find(name);
            if (!go) return null;
            var gui = go.GetComponent<GUITexture>();
            if (gui) return gui.GetScreenRect().center;
            var box = go.GetComponent<BoxCollider>();
            var camera = Camera.main;
            return camera ? camera.WorldToScreenPoint(box ? box.worldCenter : go.transform.position) : (Vector2?)null;
        }
    }
}

namespace UnityEngine.EventSystems
{
    // The touch screen and keys of the host. A touch is fed between frames and read by the next frame.
    public static class HostInput
    {
        internal static readonly List<Touch> touches = new List<Touch>();
        internal static HashSet<string> keys = new HashSet<string>();
        internal static Vector2 position;
        static HashSet<string> keysPending = new HashSet<string>();
        static bool pressing, releasing, held;
        static Vector2 target;
        static GameObject dragged;

        public static void Press(Vector2 at) { pressing = true; target = at; }
        public static void MoveTo(Vector2 at) => target = at;
        public static void Release() => releasing = true;
        public static void Key(string name) => keysPending.Add(name);

        public static void Tap(Vector2 at) { Press(at); SceneManagement.SceneHost.Frame(); Release(); SceneManagement.SceneHost.Frame(); }

        public static void Hold(Vector2 at, int frames)
        {
            Press(at);
            SceneManagement.SceneHost.Frames(Math.Max(1, frames));
            Release();
            SceneManagement.SceneHost.Frame();
        }

        public static void Drag(Vector2 from, Vector2 to, int frames)
        {
            Press(from);
            SceneManagement.SceneHost.Frame();
            for (int i = 1; i <= frames; i++)
            {
                MoveTo(new Vector2(from.x + (to.x - from.x) * i / frames, from.y + (to.y - from.y) * i / frames));
                SceneManagement.SceneHost.Frame();
            }
            Release();
            SceneManagement.SceneHost.Frame();
        }

        internal static void Reset()
        {
            touches.Clear(); keys.Clear(); keysPending.Clear();
            pressing = releasing = held = false; dragged = null;
        }

        internal static void BeginFrame()
        {
            keys = keysPending;
            keysPending = new HashSet<string>();
            var last = position;
            touches.Clear();
            // Only one touch is ever present, always with fingerId 0.
            if (pressing) { pressing = false; held = true; touches.Add(new Touch { position = target, phase = TouchPhase.Began }); }
            else if (held && releasing) { releasing = held = false; touches.Add(new Touch { position = target, phase = TouchPhase.Ended }); }
            else if (held) touches.Add(new Touch { position = target, phase = target.x != last.x || target.y != last.y ? TouchPhase.Moved : TouchPhase.Stationary });
            if (touches.Count > 0) position = touches[0].position;
        }

        // UI buttons, then OnMouseDown, OnMouseDrag and OnMouseUp for the collider under the touch.
        internal static void PointerEvents()
        {
            if (touches.Count == 0) return;
            if (touches[0].phase == TouchPhase.Began)
            {
                // Unity's UI buttons fire onClick when the press is released over them; here they
                // fire on touch down, and the hit area is the button object's GUITexture rect.
                foreach (var button in Object.FindObjectsOfType<UI.Button>().Where(b => b.enabled && b.onClick != null && b.GetComponent<GUITexture>()?.HitTest(position) == true).ToList())
                    button.onClick();
                var camera = Camera.main;
                dragged = camera && Physics.Raycast(camera.ScreenPointToRay(position), out var hit) ? hit.collider.gameObject : null;
                Tell("OnMouseDown");
            }
            else Tell("OnMouseDrag");
            if (touches[0].phase == TouchPhase.Ended) { Tell("OnMouseUp"); dragged = null; }
        }

        static void Tell(string message)
        {
            if (!dragged || !dragged.activeInHierarchy) return;
            foreach (var script in dragged.components.OfType<MonoBehaviour>().Where(s => s.enabled).ToList())
                SceneManagement.SceneHost.Send(script, message);
        }
    }
}
