// Stand-in for the Unity player loop: the host-facing side of the engine (frames, lifecycle calls,
// Invoke, coroutines, scene loads, log). Not Unity's code; written from the game's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public static Action<int> SceneBuilder;
        public static List<string> Messages = new List<string>();
        public static bool Loading { get; internal set; }

        static readonly List<GameObject> all = new List<GameObject>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<AsyncOperation> asyncLoads = new List<AsyncOperation>();
        static bool inFrame;
        static int frameCount;
        static long invokeCount;
        static (int index, LoadSceneMode mode)? pendingLoad;
        internal static double now;

        class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public double time;
            public long order;
        }

        public static IEnumerable<GameObject> Objects => all.Where(g => !g.destroyed);

        public static GameObject FindAny(string name) => Objects.FirstOrDefault(g => g.name == name);

        public static void Log(string line)
        {
            Messages.Add(line);
            Console.WriteLine(line);
        }

        public static void PressKey(KeyCode key) => Input.keysDown.Add(key);

        public static void MouseDown(Vector3 pos)
        {
            Input.mouseDown = true;
            Input.mousePosition = pos;
        }

        public static void MouseUp(Vector3 pos)
        {
            Input.mouseUp = true;
            Input.mousePosition = pos;
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds * 60);
            for (int i = 0; i < frames; i++) Frame();
        }

        public static void Frame()
        {
            inFrame = true;
            frameCount++;
            // Every frame lasts exactly 1/60 s times timeScale. So deltaTime is about 0.0167 at
            // scale 1 and 0 at scale 0, whereas Unity measures each frame's real length.
            Time.deltaTime = (float)(1.0 / 60 * Time.timeScale);
            now += 1.0 / 60 * Time.timeScale;
            Time.unscaledTime += 1f / 60;

            foreach (MonoBehaviour b in Running()) Ready(b);
            // FixedUpdate runs exactly once per frame, whatever fixedDeltaTime holds, and
            // Time.deltaTime inside it keeps the frame's value. Unity instead runs FixedUpdate
            // zero or more times per frame in fixedDeltaTime steps and reports fixedDeltaTime
            // there.
            foreach (MonoBehaviour b in Running()) if (Ready(b)) Call(b, "FixedUpdate");
            foreach (MonoBehaviour b in Running()) if (Ready(b)) Call(b, "Update");
            RunInvokes();
            RunCoroutines();
            foreach (MonoBehaviour b in Running()) if (Ready(b)) Call(b, "LateUpdate");

            foreach (AsyncOperation op in asyncLoads.ToArray())
            {
                if (op.progress < 0.9f)
                {
                    // Loading takes a fixed pace rather than real work: progress goes 0 → 0.3 →
                    // 0.6 → 0.9 over three frames and is held at 0.9, as in Unity. On a later
                    // frame with allowSceneActivation set, the operation completes and the scene
                    // is built once the frame ends.
                    op.progress = Math.Min(0.9f, op.progress + 0.3f);
                    if (op.progress > 0.89f) op.progress = 0.9f;
                }
                else if (op.allowSceneActivation)
                {
                    asyncLoads.Remove(op);
                    op.progress = 1f;
                    op.isDone = true;
                    pendingLoad = (op.sceneIndex, op.mode);
                }
            }
            inFrame = false;
            if (pendingLoad is var (index, mode))
            {
                pendingLoad = null;
                LoadScene(index, mode);
            }
            all.RemoveAll(g => g.destroyed);
            Input.keysDown.Clear();
            Input.mouseDown = Input.mouseUp = false;
        }

        public static void Reset()
        {
            foreach (GameObject go in all.ToArray())
                if (go.transform == null || go.transform.parent == null) DestroyObject(go);
            all.Clear();
            invokes.Clear();
            coroutines.Clear();
            asyncLoads.Clear();
            pendingLoad = null;
            Input.keysDown.Clear();
            Input.mouseDown = Input.mouseUp = false;
            Messages.Clear();
            now = 0;
            Time.deltaTime = Time.unscaledTime = 0;
            Time.timeScale = 1;
            Time.fixedDeltaTime = 0.02f;
            AudioListener.volume = 1;
            AudioListener.pause = false;
            Application.internetReachability = NetworkReachability.NotReachable;
            Application.openedURL = null;
            Application.quitRequested = false;
            SceneManager.activeIndex = -1;
        }

        // Behaviours that are alive, active in hierarchy and enabled, as a snapshot.
        static List<MonoBehaviour> Running()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in all.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                    if (c is MonoBehaviour b && b.enabled) list.Add(b);
            }
            return list;
        }

        // Still running? Calls Start first if it has not run yet.
        static bool Ready(MonoBehaviour b)
        {
            if (!IsRunning(b)) return false;
            if (!b.started)
            {
                b.started = true;
                Call(b, "Start");
            }
            return IsRunning(b);
        }

        static bool IsRunning(MonoBehaviour b) => !b.IsDead && b.awoken && b.enabled && b.gameObject.activeInHierarchy;

        internal static void Register(GameObject go) => all.Add(go);

        // Brings Awake/OnEnable/OnDisable of the object's behaviours (and its children's) in line
        // with whether they are active and enabled. Waits while a scene is being built.
        internal static void Sync(GameObject go, bool withChildren = true)
        {
            if (Loading || go == null) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour b) || b.IsDead) continue;
                bool active = go.activeInHierarchy;
                if (active && !b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
                if (!active) coroutines.RemoveAll(r => r.owner == b);
                bool on = !b.IsDead && b.enabled && go.activeInHierarchy;
                if (on && !b.isOn)
                {
                    b.isOn = true;
                    Call(b, "OnEnable");
                }
                else if (!on && b.isOn)
                {
                    b.isOn = false;
                    Call(b, "OnDisable");
                }
            }
            if (withChildren)
                foreach (Transform child in go.transform.children.ToArray()) Sync(child.gameObject);
        }

        internal static void DestroyObject(GameObject go)
        {
            if (go == null) return;
            go.transform?.parent?.children.Remove(go.transform);
            DestroyTree(go);
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) Shut(c);
            go.destroyed = true;
            if (go.transform != null)
                foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
        }

        internal static void DestroyComponent(Component c)
        {
            if (c.IsDead) return;
            Shut(c);
            c.gameObject.components.Remove(c);
        }

        static void Shut(Component c)
        {
            if (c is MonoBehaviour b)
            {
                if (b.isOn)
                {
                    b.isOn = false;
                    Call(b, "OnDisable");
                }
                if (b.awoken) Call(b, "OnDestroy");
                coroutines.RemoveAll(r => r.owner == b);
                invokes.RemoveAll(i => i.target == b);
            }
            c.destroyed = true;
        }

        internal static void LoadScene(int index, LoadSceneMode mode)
        {
            if (inFrame)
            {
                pendingLoad = (index, mode);
                return;
            }
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject go in all.ToArray())
                    if (!go.destroyed && go.transform.parent == null && !go.kept) DestroyObject(go);
                all.RemoveAll(g => g.destroyed);
                SceneManager.activeIndex = index;
            }
            Loading = true;
            try
            {
                SceneBuilder?.Invoke(index);
            }
            finally
            {
                Loading = false;
            }
            foreach (GameObject go in all.ToArray())
                if (!go.destroyed) Sync(go, false);
        }

        internal static void AddInvoke(MonoBehaviour b, string method, float time)
        {
            if (Find(b.GetType(), method, 0) == null)
            {
                Debug.LogError("Trying to Invoke method: " + b.GetType().Name + "." + method + " couldn't be called.");
                return;
            }
            invokes.Add(new Invocation { target = b, method = method, time = now + time, order = invokeCount++ });
        }

        internal static void CancelInvoke(MonoBehaviour b, string method) =>
            invokes.RemoveAll(i => i.target == b && i.method == method);

        static void RunInvokes()
        {
            var due = invokes.Where(i => i.time <= now + 1e-6).OrderBy(i => i.time).ThenBy(i => i.order).ToList();
            foreach (Invocation i in due)
            {
                if (!invokes.Remove(i) || i.target.IsDead) continue;
                Call(i.target, i.method);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine)
        {
            if (!b.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + b.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = b, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!coroutines.Contains(c) || c.frame == frameCount || now + 1e-6 < c.resumeAt) continue;
                Step(c);
            }
        }

        static void Step(Coroutine c)
        {
            c.frame = frameCount;
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Report(e, c.owner, c.routine.GetType().Name);
                more = false;
            }
            if (!more)
            {
                coroutines.Remove(c);
                return;
            }
            // Only WaitForSeconds delays a coroutine here; any other yielded value resumes it on
            // the next frame. That includes null, a Coroutine or an end-of-frame wait, whereas
            // Unity waits for a yielded Coroutine to finish first.
            c.resumeAt = c.routine.Current is WaitForSeconds w ? now + w.seconds : 0;
        }

        internal static void SendMessage(GameObject go, string method, object value, bool hasValue, bool requireReceiver = true)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour b)) continue;
                MethodInfo m = (hasValue ? Find(b.GetType(), method, 1) : null) ?? Find(b.GetType(), method, 0);
                if (m == null) continue;
                received = true;
                Invoke(b, m, m.GetParameters().Length == 1 ? new[] { value } : null);
            }
            if (!received && requireReceiver) Debug.LogError("SendMessage " + method + " has no receiver!");
        }

        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        // A method by name with that many parameters, private or inherited, as Unity finds them.
        static MethodInfo Find(Type type, string name, int parameters)
        {
            if (methods.TryGetValue((type, name, parameters), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
            }
            return methods[(type, name, parameters)] = found;
        }

        static void Call(MonoBehaviour b, string method)
        {
            MethodInfo m = Find(b.GetType(), method, 0);
            if (m != null) Invoke(b, m, null);
        }

        static void Invoke(MonoBehaviour b, MethodInfo m, object[] args)
        {
            try
            {
                m.Invoke(b, args);
            }
            catch (Exception e)
            {
                Report(e is TargetInvocationException t ? t.InnerException : e, b, m.Name);
            }
        }

        static void Report(Exception e, MonoBehaviour b, string method) =>
            Debug.LogError(e.GetType().Name + " in " + b.GetType().Name + "." + method + ": " + e.Message);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double resumeAt;
        internal int frame;
    }

    public sealed class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}
