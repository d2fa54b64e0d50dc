// Stand-in for the Unity engine's player loop. The host (the example, a test) sets the build list,
// builds each scene's objects when it is loaded (SceneManager.sceneLoaded), steps frames, feeds
// touches and keys, and sends contacts with GameObject.SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal class Timer
        {
            internal MonoBehaviour owner;
            internal string name;
            internal float next, rate;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Timer> timers = new List<Timer>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static string[] buildList = new string[0];
        internal static Scene activeScene = new Scene { buildIndex = -1, name = "" };
        internal static Touch? touch;
        internal static KeyCode? keyUp;
        internal static int frame;
        static List<Component> pending;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested;
        /// <summary>Exceptions thrown by the scripts, logged and passed over as the engine does.</summary>
        public static readonly List<string> Errors = new List<string>();

        /// <summary>A new start: no objects, time 0, the build list, and PlayerPrefs read from the
        /// file that an earlier start saved.</summary>
        public static void Reset(string prefsFile, params string[] scenes)
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            routines.Clear();
            timers.Clear();
            loads.Clear();
            Errors.Clear();
            SceneManager.Clear();
            buildList = scenes;
            activeScene = new Scene { buildIndex = -1, name = "" };
            touch = null;
            keyUp = null;
            frame = 0;
            QuitRequested = false;
            Time.time = 0;
            Time.deltaTime = 0;
            Time.timeScale = 1;
            Physics.gravity = new Vector3(0, -9.81f, 0);
            PlayerPrefs.Load(prefsFile);
        }

        /// <summary>The file that PlayerPrefs.Save writes.</summary>
        public static string PrefsFile() { return PlayerPrefs.Path; }

        /// <summary>The live objects of the loaded scenes, in the order they were made.</summary>
        public static List<GameObject> Objects()
        {
            return objects.FindAll(go => !go.prefab && !go.destroyed);
        }

        /// <summary>Keeps the object out of every scene, as an asset: it gets no messages and is not found.</summary>
        public static void Prefab(GameObject go)
        {
            go.prefab = true;
            foreach (Transform child in go.transform.children)
                Prefab(child.gameObject);
        }

        /// <summary>The first finger's touch for the next frame.</summary>
        public static void Touch(TouchPhase phase, Vector2 position)
        {
            touch = new Touch { phase = phase, position = position };
        }

        /// <summary>A key released in the next frame.</summary>
        public static void KeyUp(KeyCode key) { keyUp = key; }

        /// <summary>One frame: bodies move, Start, Update, coroutines and timers run, renderers
        /// learn whether the main camera sees them, and requested scenes load.</summary>
        public static void Step(float deltaTime)
        {
            frame++;
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (Rigidbody body in Live<Rigidbody>())
                body.Simulate(Time.deltaTime);
            StartAll();
            foreach (MonoBehaviour b in Live<MonoBehaviour>())
                if (b.started && b.gameObject.activeInHierarchy)
                    Call(b, "Update", null);
            foreach (Coroutine c in routines.ToArray())
                if (!c.stopped && frame > c.frame && Time.time >= c.until && (c.operation == null || c.operation.isDone))
                    Advance(c);
            routines.RemoveAll(c => c.stopped);
            foreach (Timer t in timers.ToArray())
                while (timers.Contains(t) && t.owner && Time.time >= t.next)
                {
                    t.next += t.rate;
                    Call(t.owner, t.name, null);
                }
            StartAll();
            foreach (Renderer r in Live<Renderer>())
                r.See(Camera.main);
            foreach (AsyncOperation op in loads.ToArray())
                op.Advance();
            if (touch.HasValue)
                touch = touch.Value.phase == TouchPhase.Ended ? (Touch?)null : new Touch { phase = TouchPhase.Stationary, position = touch.Value.position };
            keyUp = null;
        }

        static List<T> Live<T>()
        {
            var found = new List<T>();
            foreach (GameObject go in Objects())
                foreach (Component c in go.components)
                    if (c is T t)
                        found.Add(t);
            return found;
        }

        static void StartAll()
        {
            foreach (MonoBehaviour b in Live<MonoBehaviour>())
                if (b.awoken && !b.started && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Call(b, "Start", null);
                }
        }

        /// <summary>Loads a scene: every object not kept by DontDestroyOnLoad goes, then the host
        /// builds the new one in sceneLoaded, and its scripts wake once it is built.</summary>
        internal static void Load(int index)
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.kept)
                    Destroy(go);
            objects.RemoveAll(go => go.destroyed);
            activeScene = new Scene { buildIndex = index, name = buildList[index] };
            pending = new List<Component>();
            try
            {
                SceneManager.Loaded(activeScene);
            }
            finally
            {
                List<Component> built = pending;
                pending = null;
                Added(built);
            }
        }

        static void Destroy(GameObject go)
        {
            foreach (Transform child in go.transform.children)
                Destroy(child.gameObject);
            foreach (Component c in go.components)
            {
                if (c is MonoBehaviour b && b.awoken && go.activeInHierarchy)
                    Call(b, "OnDisable", null);
                c.destroyed = true;
                Stop(c, null);
                timers.RemoveAll(t => t.owner == c);
            }
            go.destroyed = true;
        }

        /// <summary>Wakes components added to active objects: Awake then OnEnable. While a scene
        /// is being built they wait until it is done, so the host sets their fields first.</summary>
        internal static void Added(List<Component> added)
        {
            if (pending != null)
            {
                pending.AddRange(added);
                return;
            }
            foreach (Component c in EngineFirst(added))
                if (!c.destroyed && !c.gameObject.prefab && c.gameObject.activeInHierarchy)
                    Enable(c);
        }

        /// <summary>Engine components are ready before the scripts beside them wake.</summary>
        static List<Component> EngineFirst(List<Component> components)
        {
            List<Component> ordered = components.FindAll(c => !(c is MonoBehaviour));
            ordered.AddRange(components.FindAll(c => c is MonoBehaviour));
            return ordered;
        }

        static void Enable(Component c)
        {
            if (c is MonoBehaviour b)
            {
                if (!b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake", null);
                }
                if (b.gameObject.activeInHierarchy)
                    Call(b, "OnEnable", null);
            }
            else
                c.Enabled();
        }

        /// <summary>An object turned on or off: its scripts and those of its active children get
        /// OnEnable (after a first Awake) or OnDisable, which also stops their coroutines.</summary>
        internal static void Activated(GameObject go, bool active)
        {
            if (pending != null || go.prefab)
                return;
            foreach (Component c in EngineFirst(go.components))
            {
                if (active)
                    Enable(c);
                else if (c is MonoBehaviour b && b.awoken)
                {
                    Call(b, "OnDisable", null);
                    Stop(b, null);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf)
                    Activated(child.gameObject, active);
        }

        /// <summary>Calls a script's method by name, private ones too, as the engine's messages do.</summary>
        internal static object Call(MonoBehaviour b, string name, object value)
        {
            MethodInfo m = Method(b.GetType(), name);
            if (m == null)
                return null;
            try
            {
                return m.Invoke(b, m.GetParameters().Length == 1 ? new[] { value } : null);
            }
            catch (TargetInvocationException e)
            {
                string error = b.GetType().Name + "." + name + ": " + e.InnerException;
                Errors.Add(error);
                Console.Error.WriteLine(error);
                return null;
            }
        }

        static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found))
                return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1)
                        found = m;
            return methods[(type, name)] = found;
        }

        /// <summary>Stops the owner's coroutines started by that name, or all of them.</summary>
        internal static void Stop(Component owner, string name)
        {
            foreach (Coroutine c in routines)
                if (c.owner == owner && (name == null || c.name == name))
                    c.stopped = true;
        }

        internal static Coroutine Run(MonoBehaviour owner, string name, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, name = name, routine = routine };
            routines.Add(c);
            Advance(c);
            return c;
        }

        /// <summary>Runs a coroutine to its next yield and notes what it waits for.</summary>
        static void Advance(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext())
                    c.stopped = true;
            }
            catch (Exception e)
            {
                Errors.Add(c.name + ": " + e);
                Console.Error.WriteLine(c.name + ": " + e);
                c.stopped = true;
            }
            c.frame = frame;
            c.until = c.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
            c.operation = c.routine.Current as AsyncOperation;
        }
    }
}
