// Stand-in for the game engine's player loop, for the host program (example/) and the tests: it registers scenes,
// loads them at the end of a frame, wakes and starts scripts, runs frames of a fixed step with their updates,
// invokes, coroutines and plain physics, and presses keys. An exception thrown by a script is printed and kept
// in Errors, and the frame goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame advances time by this fixed step, so Run(1) gives 50 frames, where Unity's
        /// frame time varies.
        /// </summary>
        public const float Step = 0.02f;

        public static readonly List<Exception> Errors = new List<Exception>();

        class Scheduled
        {
            public MonoBehaviour target;
            public string method;
            public float due, repeat;
        }

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator enumerator;
            public object waitingOn;
            public float waitUntil;
            public Coroutine handle = new Coroutine();
        }

        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly List<GameObject> live = new List<GameObject>();
        static readonly List<Scheduled> invokes = new List<Scheduled>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(Object target, float due)> destroys = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool building;
        static int activeScene = -1;
        static int pendingScene = -1;
        static AsyncOperation pendingOperation;

        public static string ActiveSceneName => activeScene < 0 ? string.Empty : scenes[activeScene].name;
        internal static int ActiveSceneIndex => activeScene;
        public static IEnumerable<GameObject> AllObjects => live.Where(go => !go.destroyed && !go.isPrefab).ToList();

        public static void Reset()
        {
            foreach (GameObject go in live.ToList()) DestroyNow(go);
            live.Clear();
            scenes.Clear();
            invokes.Clear();
            routines.Clear();
            destroys.Clear();
            Errors.Clear();
            activeScene = pendingScene = -1;
            pendingOperation = null;
            Time.Reset();
            Input.Reset();
            PlayerPrefs.DeleteAll();
            Physics.Reset();
            Social.Active = null;
            Application.Reset();
        }

        public static void RegisterScene(string name, Action build) => scenes.Add((name, build));

        public static void LoadFirstScene() => LoadNow(0);

        public static void PressKey(KeyCode key) => Input.Press(key);

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / Step);
            for (int i = 0; i < frames; i++) Frame();
        }

        // Turns an object (with its children) into an asset that only Instantiate copies into the scene.
        public static void MakePrefab(GameObject go)
        {
            go.isPrefab = true;
            foreach (Transform child in go.transform.children) MakePrefab(child.gameObject);
        }

        internal static int SceneIndex(string name) => scenes.FindIndex(s => s.name == name);

        internal static void RequestLoad(int index, AsyncOperation operation)
        {
            if (index < 0 || index >= scenes.Count) throw new ArgumentException("Scene " + index + " is not registered");
            pendingScene = index;
            pendingOperation = operation;
        }

        public static void Frame()
        {
            Time.Advance(Step);
            Input.BeginFrame();
            // Physics steps once per frame here, before Start and Update, and only when scaled
            // time moved. Unity runs physics on its own fixed timestep and also sends FixedUpdate,
            // LateUpdate and OnEnable, none of which this loop sends.
            if (Time.deltaTime > 0) Physics.Simulate(Time.deltaTime);
            List<MonoBehaviour> scripts = Scripts();
            foreach (MonoBehaviour script in scripts)
            {
                if (!script.destroyed && script.awoken && !script.started && script.enabled && script.gameObject.activeInHierarchy)
                {
                    script.started = true;
                    Send(script, "Start", null, false);
                }
            }
            foreach (MonoBehaviour script in scripts)
            {
                if (!script.destroyed && script.started && script.enabled && script.gameObject.activeInHierarchy) Send(script, "Update", null, false);
            }
            RunInvokes();
            RunRoutines();
            Input.EndFrame();
            EndOfFrame();
        }

        static List<MonoBehaviour> Scripts() => live.Where(go => !go.destroyed && !go.isPrefab).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();

        static void EndOfFrame()
        {
            foreach (var entry in destroys.Where(d => d.due <= Time.time).ToList())
            {
                destroys.Remove(entry);
                DestroyNow(entry.target);
            }
            if (pendingScene < 0) return;
            if (pendingOperation != null && pendingOperation.progress < 0.9f)
            {
                // An async load gains 0.3 progress each frame up to 0.9 and then loads, so it
                // takes about four frames for any scene. Unity's progress follows the actual
                // loading.
                pendingOperation.progress = Math.Min(0.9f, pendingOperation.progress + 0.3f);
                return;
            }
            int index = pendingScene;
            AsyncOperation operation = pendingOperation;
            pendingScene = -1;
            pendingOperation = null;
            LoadNow(index);
            if (operation != null)
            {
                operation.progress = 1f;
                operation.isDone = true;
            }
        }

        // Every object but those kept by DontDestroyOnLoad goes, then the scene is made and woken in the order made.
        static void LoadNow(int index)
        {
            foreach (GameObject go in live.Where(g => g.transform.parent == null && !g.transform.root.gameObject.kept).ToList()) DestroyNow(go);
            activeScene = index;
            int first = live.Count;
            building = true;
            try
            {
                scenes[index].build();
            }
            finally
            {
                building = false;
            }
            for (int i = first; i < live.Count; i++) Wake(live[i], false);
        }

        internal static void Register(GameObject go)
        {
            go.scene = activeScene;
            live.Add(go);
        }

        // Awake runs once for each script of an object the first time the object is active in the hierarchy.
        internal static void Wake(GameObject go, bool withChildren = true)
        {
            if (building || go.isPrefab || !go.activeInHierarchy) return;
            foreach (MonoBehaviour script in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (script.awoken || script.destroyed) continue;
                script.awoken = true;
                Send(script, "Awake", null, false);
            }
            if (!withChildren) return;
            foreach (Transform child in go.transform.children.ToList()) Wake(child.gameObject);
        }

        internal static IEnumerable<Object> FindAll(Type type) =>
            live.Where(go => !go.destroyed && !go.isPrefab && go.activeInHierarchy)
                .SelectMany(go => type == typeof(GameObject) ? new Object[] { go } : go.components.Cast<Object>())
                .Where(o => type.IsInstanceOfType(o) && !o.destroyed);

        static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1).OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
            }
            methods[(type, name)] = found;
            return found;
        }

        // Calls a script's method by name; an exception it throws is printed and kept, and the caller goes on.
        internal static object Send(MonoBehaviour script, string name, object value, bool withValue)
        {
            MethodInfo method = Method(script.GetType(), name);
            if (method == null) return null;
            ParameterInfo[] parameters = method.GetParameters();
            object[] args = parameters.Length == 0 ? null : new object[] { withValue ? Convert(value, parameters[0].ParameterType) : parameters[0].HasDefaultValue ? parameters[0].DefaultValue : null };
            try
            {
                return method.Invoke(script, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException ?? e);
                return null;
            }
        }

        static object Convert(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value;
            return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
        }

        public static void Report(Exception e)
        {
            Errors.Add(e);
            Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat) =>
            invokes.Add(new Scheduled { target = target, method = method, due = Time.time + time, repeat = repeat });

        internal static void CancelInvokes(MonoBehaviour target, string method) =>
            invokes.RemoveAll(s => s.target == target && s.method == method);

        // Invokes follow the game's scaled time, so nothing is invoked while the time scale is 0.
        static void RunInvokes()
        {
            foreach (Scheduled s in invokes.Where(s => s.due <= Time.time).OrderBy(s => s.due).ToList())
            {
                if (!invokes.Contains(s)) continue;
                if (s.target.destroyed)
                {
                    invokes.Remove(s);
                    continue;
                }
                if (s.repeat >= 0) s.due += Math.Max(s.repeat, Step);
                else invokes.Remove(s);
                Send(s.target, s.method, null, false);
            }
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator enumerator)
        {
            Routine routine = new Routine { owner = owner, enumerator = enumerator };
            if (enumerator == null)
            {
                routine.handle.done = true;
                return routine.handle;
            }
            Advance(routine);
            if (!routine.handle.done) routines.Add(routine);
            return routine.handle;
        }

        // Runs a coroutine up to its next yield and notes what it waits on.
        static void Advance(Routine routine)
        {
            bool more;
            try
            {
                more = routine.enumerator.MoveNext();
            }
            catch (Exception e)
            {
                Report(e);
                more = false;
            }
            if (more)
            {
                routine.waitingOn = routine.enumerator.Current;
                if (routine.enumerator.Current is WaitForSeconds wait) routine.waitUntil = Time.time + wait.seconds;
                return;
            }
            routine.handle.done = true;
        }

        static bool Ready(Routine routine)
        {
            switch (routine.waitingOn)
            {
                case WaitForSeconds _:
                    return Time.time >= routine.waitUntil;
                case AsyncOperation operation:
                    return operation.isDone;
                case WWW www:
                    // A WWW is waited on at once the first time the coroutine is checked, so the
                    // coroutine resumes that frame. Unity keeps it suspended until the download
                    // finishes.
                    www.WaitUntilDone();
                    return true;
                default:
                    return true;
            }
        }

        static void RunRoutines()
        {
            foreach (Routine routine in routines.ToList())
            {
                if (routine.owner.destroyed || !routine.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(routine);
                    continue;
                }
                if (!Ready(routine)) continue;
                Advance(routine);
                if (routine.handle.done) routines.Remove(routine);
            }
        }

        internal static void ScheduleDestroy(Object target, float seconds) => destroys.Add((target, Time.time + seconds));

        static void DestroyNow(Object target)
        {
            // Destroying here only marks objects and drops their invokes and coroutines. Unity
            // would also send OnDisable and OnDestroy, which are never called in this stub.
            if (target.destroyed) return;
            if (target is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                foreach (Component c in go.components) c.destroyed = true;
                go.destroyed = true;
                live.Remove(go);
            }
            else if (target is Component component)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
            }
            else
            {
                target.destroyed = true;
            }
            invokes.RemoveAll(s => s.target.destroyed);
            routines.RemoveAll(r => r.owner.destroyed);
        }

        // Copies an object with its children and scripts; the copy's references to the original's own objects point at their copies.
        internal static GameObject Copy(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, map);
            copy.name = original.name + "(Clone)";
            foreach (Component component in map.Values.OfType<Component>()) Remap(component, map);
            return copy;
        }

        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, active = original.active };
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                Component clone = (Component)memberwiseClone.Invoke(c, null);
                clone.gameObject = copy;
                clone.awoken = clone.started = false;
                clone.OnCopied();
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in original.transform.children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        static void Remap(Component component, Dictionary<Object, Object> map)
        {
            if (component is Transform) return;
            for (Type t = component.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(component);
                    if (value is Object o && map.TryGetValue(o, out Object mapped)) field.SetValue(component, mapped);
                    else if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
                    {
                        Array remapped = (Array)array.Clone();
                        for (int i = 0; i < remapped.Length; i++)
                        {
                            if (remapped.GetValue(i) is Object item && map.TryGetValue(item, out Object m)) remapped.SetValue(m, i);
                        }
                        field.SetValue(component, remapped);
                    }
                }
            }
        }
    }
}
