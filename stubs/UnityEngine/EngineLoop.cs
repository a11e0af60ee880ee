// Stand-in for the game engine's player loop (not the engine itself): the host API that builds scenes,
// steps frames and gives input, with the life cycle called by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static partial class EngineLoop
    {
        public const float FrameTime = 1f / 60f;

        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Object> toDestroy = new List<Object>();
        private static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly HashSet<string> keysHeld = new HashSet<string>();
        internal static readonly HashSet<string> keysDown = new HashSet<string>();
        internal static readonly HashSet<string> keysUp = new HashSet<string>();
        private static string pendingScene;
        private static bool inEndOfFrame;
        [ThreadStatic] internal static GameObject constructingFor;

        public static int FrameCount { get; private set; }
        public static string ResourcesFolder { get; set; } = "Assets/Resources";
        public static List<HeardSound> HeardSounds { get; } = new List<HeardSound>();
        public static List<Exception> Exceptions { get; } = new List<Exception>();
        public static IEnumerable<GameObject> AllObjects => objects.Where(o => !o.destroyed).ToList();

        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) MarkDestroyed(go);
            objects.Clear();
            coroutines.Clear();
            toDestroy.Clear();
            sceneBuilders.Clear();
            keysHeld.Clear();
            keysDown.Clear();
            keysUp.Clear();
            HeardSounds.Clear();
            Exceptions.Clear();
            PlayerPrefs.DeleteAll();
            pendingScene = null;
        }

        public static GameObject NewSceneRoot(string name)
        {
            var root = new GameObject(name);
            root.SetActive(false);
            return root;
        }

        public static void RegisterScene(string name, Action build) => sceneBuilders[name] = build;

        public static void LoadScene(string name)
        {
            foreach (Behaviour b in objects.SelectMany(o => o.components).OfType<Behaviour>().Where(b => b.live).ToList())
            {
                b.live = false;
                Call(b, "OnDisable");
            }
            // Every object is destroyed and none is kept across the load, unlike Unity, where
            // objects marked DontDestroyOnLoad survive.
            foreach (GameObject go in objects.ToList()) DestroyNow(go);
            coroutines.Clear();
            toDestroy.Clear();
            if (sceneBuilders.TryGetValue(name, out Action build)) build();
            else Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
        }

        internal static void RequestScene(string name) => pendingScene = name;

        public static void Press(string key)
        {
            key = key.ToLowerInvariant();
            if (keysHeld.Add(key)) keysDown.Add(key);
        }

        public static void Release(string key)
        {
            key = key.ToLowerInvariant();
            if (keysHeld.Remove(key)) keysUp.Add(key);
        }

        public static void Run(float seconds) => Step(Mathf.CeilToInt(seconds / FrameTime - 1e-3f));

        public static bool RunUntil(Func<bool> condition, float maxSeconds)
        {
            for (int i = 0; i < maxSeconds / FrameTime; i++)
            {
                if (condition()) return true;
                Step();
            }
            return condition();
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) Frame();
        }

        private static void Frame()
        {
            FrameCount++;
            RunStarts();
            // No FixedUpdate runs in this frame, unlike Unity's loop, which calls it at the fixed
            // time step.
            foreach (Behaviour b in LiveBehaviours()) if (b.live && b.started) Call(b, "Update");
            foreach (Coroutine c in coroutines.ToList()) if (!c.done && Ready(c)) Advance(c);
            foreach (Behaviour b in LiveBehaviours()) if (b.live && b.started) Call(b, "LateUpdate");
            inEndOfFrame = true;
            foreach (Coroutine c in coroutines.ToList())
            {
                if (!c.done && c.waitingOn is WaitForEndOfFrame && c.yieldFrame <= FrameCount) Advance(c);
            }
            inEndOfFrame = false;
            coroutines.RemoveAll(c => c.done);
            foreach (Object o in toDestroy.ToList()) DestroyNow(o);
            toDestroy.Clear();
            keysDown.Clear();
            keysUp.Clear();
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        private static List<Behaviour> LiveBehaviours() =>
            objects.Where(o => !o.destroyed).SelectMany(o => o.components).OfType<Behaviour>().Where(b => b.live).ToList();

        private static void RunStarts()
        {
            for (int pass = 0; pass < 100; pass++)
            {
                List<Behaviour> pending = LiveBehaviours().Where(b => !b.started).ToList();
                if (pending.Count == 0) return;
                foreach (Behaviour b in SortByOrder(pending))
                {
                    if (!b.live || b.started) continue;
                    b.started = true;
                    Call(b, "Start");
                }
            }
        }

        private static IEnumerable<T> SortByOrder<T>(IEnumerable<T> components) where T : Component =>
            components.OrderBy(c => c.GetType().GetCustomAttribute<DefaultExecutionOrder>(true)?.order ?? 0);

        internal static void Register(GameObject go) => objects.Add(go);

        internal static Component CreateComponent(Type type, GameObject go)
        {
            GameObject previous = constructingFor;
            constructingFor = go;
            try
            {
                var component = (Component)Activator.CreateInstance(type, true);
                component.gameObject = go;
                Cloner.FillSerializedDefaults(component);
                go.components.Add(component);
                return component;
            }
            finally
            {
                constructingFor = previous;
            }
        }

        internal static void Awaken(IEnumerable<Component> components)
        {
            foreach (Component c in SortByOrder(components.ToList()))
            {
                if (c.destroyed || !c.gameObject.activeInHierarchy) continue;
                if (!c.awoken)
                {
                    c.awoken = true;
                    Call(c, "Awake");
                }
                if (c is Behaviour b && b.enabled && !b.live && c.gameObject.activeInHierarchy)
                {
                    b.live = true;
                    Call(b, "OnEnable");
                }
            }
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            bool isActive = go.activeInHierarchy;
            if (isActive == wasActive) return;
            List<Component> all = go.GetComponentsInChildren<Component>(true).ToList();
            if (isActive)
            {
                Awaken(all);
                return;
            }
            foreach (Behaviour b in all.OfType<Behaviour>().Where(b => b.live).ToList())
            {
                b.live = false;
                Call(b, "OnDisable");
            }
            StopCoroutines(c => !c.owner.gameObject.activeInHierarchy);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!b.awoken || b.destroyed || !b.gameObject.activeInHierarchy) return;
            if (b.enabled && !b.live)
            {
                b.live = true;
                Call(b, "OnEnable");
            }
            else if (!b.enabled && b.live)
            {
                b.live = false;
                Call(b, "OnDisable");
            }
        }

        internal static void QueueDestroy(Object obj)
        {
            if (obj is null || obj.destroyed || toDestroy.Contains(obj)) return;
            toDestroy.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                List<Component> all = go.GetComponentsInChildren<Component>(true).ToList();
                foreach (Behaviour b in all.OfType<Behaviour>().Where(b => b.live).ToList())
                {
                    b.live = false;
                    Call(b, "OnDisable");
                }
                foreach (Component c in all.Where(c => c.awoken)) Call(c, "OnDestroy");
                go.transform.parent?.children.Remove(go.transform);
                go.transform.parentTransform = null;
                MarkDestroyed(go);
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b && b.live)
                {
                    b.live = false;
                    Call(b, "OnDisable");
                }
                if (c.awoken) Call(c, "OnDestroy");
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else
            {
                obj.destroyed = true;
            }
            StopCoroutines(co => co.owner.destroyed);
        }

        private static void MarkDestroyed(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToList()) MarkDestroyed(child.gameObject);
            foreach (Component c in go.components) c.destroyed = true;
            go.destroyed = true;
            objects.Remove(go);
        }

        internal static void Call(Component target, string method)
        {
            MethodInfo info = FindMethod(target.GetType(), method);
            if (info == null) return;
            try
            {
                // The returned value is dropped, so an IEnumerator Start never runs its body,
                // unlike Unity, which runs it as a coroutine.
                info.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                ReportException(e.InnerException);
            }
        }

        private static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
            {
                found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
                if (found != null) break;
            }
            methods[(type, name)] = found;
            return found;
        }

        public static void ReportException(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogError(e);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine { owner = owner };
            coroutine.stack.Push(routine);
            coroutines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        internal static void StopCoroutines(Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in coroutines.Where(which).ToList()) c.done = true;
        }

        private static bool Ready(Coroutine c)
        {
            switch (c.waitingOn)
            {
                case Coroutine other: return other.done;
                case WaitForEndOfFrame _: return false;
                case WaitForSeconds _: return Time.time >= c.resumeTime;
                default: return FrameCount > c.yieldFrame;
            }
        }

        private static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    c.done = true;
                    ReportException(e);
                    return;
                }
                if (c.done) return;
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) c.done = true;
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    c.stack.Push(nested);
                    continue;
                }
                c.waitingOn = current;
                c.yieldFrame = current is WaitForEndOfFrame && inEndOfFrame ? FrameCount + 1 : FrameCount;
                if (current is WaitForSeconds wait) c.resumeTime = Time.time + wait.seconds;
                return;
            }
        }
    }
}
