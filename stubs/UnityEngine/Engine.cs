// Stand-in for the Unity engine's player loop, scene loading, Instantiate and messages.
// Engine is the stand-in's own entry (Unity has none such): the start registers its scene
// builders here and runs game time at 60 frames a second; tests do the same.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        private class Pending
        {
            public MonoBehaviour Owner;
            public string Method;
            public float Due;
            public IEnumerator Routine;
            public object Wait;
            public int Frame;
        }

        private const float FrameTime = 1f / 60f;
        public static readonly HashSet<KeyCode> HeldKeys = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> HeldLastFrame = new HashSet<KeyCode>();
        public static bool HasQuit;

        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        private static List<GameObject> objects = new List<GameObject>();
        private static List<Component> toWake = new List<Component>();
        private static List<Object> toDestroy = new List<Object>();
        private static List<Pending> invokes = new List<Pending>();
        private static List<Pending> routines = new List<Pending>();
        private static List<AsyncOperation> loading = new List<AsyncOperation>();
        private static string levelToLoad;
        private static bool building, inFrame;
        private static int frameCount;

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>
        /// Destroys every object, those kept across loads too, and clears timers, for a new run.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                DestroyNow(go);
            }
            objects = new List<GameObject>();
            toWake = new List<Component>();
            toDestroy = new List<Object>();
            invokes = new List<Pending>();
            routines = new List<Pending>();
            loading = new List<AsyncOperation>();
            levelToLoad = null;
            HeldKeys.Clear();
            HeldLastFrame.Clear();
            HasQuit = false;
            Time.time = 0;
            Time.timeScale = 1;
        }

        /// <summary>
        /// The root objects of the scene, those kept across loads included, prefabs left out.
        /// </summary>
        public static List<GameObject> Roots()
        {
            return objects.FindAll(go => go.transform.parent == null);
        }

        internal static IEnumerable<GameObject> Live()
        {
            return objects.FindAll(go => !go.destroyed && go.activeInHierarchy);
        }

        /// <summary>
        /// A prefab is kept out of the scene: it is not found and gets no messages.
        /// </summary>
        public static void MakePrefab(GameObject go)
        {
            go.prefab = true;
            objects.Remove(go);
            toWake.RemoveAll(c => c.gameObject == go);
            foreach (Transform child in go.transform.children)
            {
                MakePrefab(child.gameObject);
            }
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - FrameTime / 2 && !HasQuit; t += FrameTime)
            {
                Frame();
            }
        }

        /// <summary>
        /// One frame: Start, FixedUpdate, Update, then what the player or physics does this frame
        /// (during; an exception in it is logged, as in Unity), Invoke timers, coroutines, LateUpdate,
        /// destroys and scene loads.
        /// </summary>
        public static void Frame(Action during = null)
        {
            inFrame = true;
            frameCount++;
            // Each frame advances time by exactly 1/60 s times timeScale, while Unity measures the
            // real time the frame took.
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour b in Behaviours())
            {
                if (!b.started && !b.gameObject.dying && Alive(b))
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            // FixedUpdate runs once per frame here and not at all while timeScale is zero; Unity
            // runs it on its own fixed step, which can mean zero or several calls in one frame.
            if (Time.timeScale > 0)
            {
                SendAll("FixedUpdate");
            }
            SendAll("Update");
            try
            {
                during?.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogException(e is TargetInvocationException ? e.InnerException : e);
            }
            foreach (Pending p in invokes.ToArray())
            {
                if (p.Due <= Time.time && invokes.Remove(p) && !p.Owner.destroyed)
                {
                    Send(p.Owner, p.Method);
                }
            }
            foreach (Pending p in routines.ToArray())
            {
                // A routine is dropped when its behaviour is only disabled too, while Unity keeps
                // a coroutine running when just the MonoBehaviour is disabled and stops it on
                // destroy or deactivation.
                if (!Alive(p.Owner))
                {
                    routines.Remove(p);
                }
                else if (p.Frame < frameCount && IsDone(p.Wait))
                {
                    Step(p);
                }
            }
            SendAll("LateUpdate");
            foreach (AsyncOperation op in loading.ToArray())
            {
                // A load reaches 0.9 on its first frame and, once activation is allowed, finishes
                // on the next; Unity's progress grows with the actual load.
                if (op.progress < 0.9f)
                {
                    op.progress = 0.9f;
                }
                else if (op.allowSceneActivation)
                {
                    loading.Remove(op);
                    levelToLoad = op.Scene;
                    op.progress = 1;
                    op.isDone = true;
                }
            }
            foreach (Object o in toDestroy.ToArray())
            {
                DestroyNow(o);
            }
            toDestroy.Clear();
            HeldLastFrame.Clear();
            HeldLastFrame.UnionWith(HeldKeys);
            inFrame = false;
            if (levelToLoad != null)
            {
                string level = levelToLoad;
                levelToLoad = null;
                LoadLevel(level);
            }
        }

        private static bool IsDone(object wait)
        {
            // Any other yielded value, a WaitForSeconds among them, resumes the routine on the
            // next frame, where Unity waits out such an instruction by its own rule.
            return wait is WWW www ? www.isDone : wait is AsyncOperation op ? op.isDone : true;
        }

        private static bool Alive(Component c)
        {
            return !c.destroyed && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled);
        }

        private static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> found = new List<MonoBehaviour>();
            foreach (GameObject go in Live())
            {
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour b && b.enabled && b.awoken)
                    {
                        found.Add(b);
                    }
                }
            }
            return found;
        }

        private static void SendAll(string message)
        {
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.started && Alive(b))
                {
                    Send(b, message);
                }
            }
        }

        /// <summary>
        /// Finds a message by name at any access level, inherited ones included.
        /// </summary>
        private static MethodInfo Find(Type type, string name, int arguments)
        {
            string key = type.FullName + "." + name + "/" + arguments;
            if (!methods.TryGetValue(key, out MethodInfo found))
            {
                for (Type t = type; found == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && m.GetParameters().Length == arguments)
                        {
                            found = m;
                        }
                    }
                }
                methods[key] = found;
            }
            return found;
        }

        /// <summary>
        /// Sends a message; as in Unity, an exception in one script is logged and the game goes on.
        /// </summary>
        internal static object Send(Component c, string message, params object[] args)
        {
            MethodInfo m = c is MonoBehaviour ? Find(c.GetType(), message, args.Length) : null;
            try
            {
                return m == null ? null : m.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static void Added(Component c)
        {
            if (building)
            {
                toWake.Add(c);
            }
            else if (!c.gameObject.prefab && c.gameObject.activeInHierarchy)
            {
                Wake(c);
            }
        }

        private static void Wake(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
            }
            if (c is Behaviour b && b.enabled)
            {
                Send(c, "OnEnable");
            }
        }

        internal static void SetActive(GameObject go, bool value)
        {
            bool was = go.activeInHierarchy;
            go.active = value;
            if (was != go.activeInHierarchy && !go.prefab && !building)
            {
                Propagate(go, value);
            }
        }

        private static void Propagate(GameObject go, bool active)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (active)
                {
                    Wake(c);
                }
                else if (c is Behaviour b && b.enabled)
                {
                    Send(c, "OnDisable");
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.active)
                {
                    Propagate(child.gameObject, active);
                }
            }
        }

        /// <summary>
        /// As in Unity, an object is destroyed at the end of the frame.
        /// </summary>
        internal static void Destroy(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            toDestroy.Add(obj);
            if (obj is GameObject go)
            {
                go.dying = true;
            }
        }

        private static void DestroyNow(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                foreach (Component c in go.components.ToArray())
                {
                    DestroyNow(c);
                }
                if (go.transform.parent != null)
                {
                    go.transform.parent.children.Remove(go.transform);
                }
                objects.Remove(go);
            }
            else
            {
                Component c = (Component)obj;
                if (c.awoken && c.gameObject.activeInHierarchy && c is Behaviour b && b.enabled)
                {
                    Send(c, "OnDisable");
                }
                if (c.awoken)
                {
                    Send(c, "OnDestroy");
                }
                c.gameObject.components.Remove(c);
            }
            obj.destroyed = true;
        }

        /// <summary>
        /// Destroys the scene's objects but those kept across loads, then builds the named scene;
        /// every object of it stands with its fields set before the first Awake.
        /// </summary>
        internal static void LoadLevel(string name)
        {
            if (inFrame)
            {
                levelToLoad = name;
                return;
            }
            foreach (GameObject go in Roots())
            {
                if (!go.keep)
                {
                    DestroyNow(go);
                }
            }
            Debug.Log("Scene " + name);
            building = true;
            scenes[name]();
            building = false;
            WakeAll();
        }

        private static void WakeAll()
        {
            List<Component> waking = toWake;
            toWake = new List<Component>();
            foreach (Component c in waking)
            {
                if (!c.destroyed && !c.gameObject.prefab && c.gameObject.activeInHierarchy)
                {
                    Wake(c);
                }
            }
        }

        internal static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation op = new AsyncOperation(name);
            loading.Add(op);
            return op;
        }

        /// <summary>
        /// A deep copy of the object's hierarchy: fields that point into it point at the copies,
        /// lists are new lists, other references are shared.
        /// </summary>
        internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<object, object> copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            bool wasBuilding = building;
            building = true;
            GameObject copy = CopyTree(source, copies);
            foreach (KeyValuePair<object, object> pair in copies)
            {
                for (Type t = pair.Key.GetType(); pair.Key is Component && t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Every instance field is copied, private and unserialized ones included;
                        // Unity's Instantiate carries over only serialized fields, clones
                        // serializable plain objects instead of sharing them, and leaves other
                        // fields as a new instance gets them.
                        f.SetValue(pair.Value, Map(f.GetValue(pair.Key), copies));
                    }
                }
            }
            copy.transform.parentTransform = null;
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            building = wasBuilding;
            if (!building)
            {
                WakeAll();
            }
            return copies[original] as Object;
        }

        private static GameObject CopyTree(GameObject source, Dictionary<object, object> copies)
        {
            GameObject copy = new GameObject(source.name, (Transform)Activator.CreateInstance(source.transform.GetType()));
            copy.tag = source.tag;
            copy.active = source.active;
            Register(copy);
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (c != source.transform)
                {
                    Component cc = (Component)Activator.CreateInstance(c.GetType());
                    copy.Attach(cc);
                    toWake.Add(cc);
                    copies[c] = cc;
                }
            }
            foreach (Transform child in source.transform.children)
            {
                CopyTree(child.gameObject, copies);
            }
            return copy;
        }

        private static object Map(object value, Dictionary<object, object> copies)
        {
            if (value != null && copies.TryGetValue(value, out object copy))
            {
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList newList = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    newList.Add(Map(item, copies));
                }
                return newList;
            }
            return value;
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time)
        {
            invokes.Add(new Pending { Owner = owner, Method = method, Due = Time.time + time });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(p => p.Owner == owner && p.Method == method);
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return invokes.Exists(p => p.Owner == owner && p.Method == method);
        }

        /// <summary>
        /// Runs the routine to its first yield at once; yield null waits a frame, a WWW or an
        /// AsyncOperation waits until it is done.
        /// </summary>
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Pending p = new Pending { Owner = owner, Routine = routine };
            routines.Add(p);
            Step(p);
            return new Coroutine();
        }

        private static void Step(Pending p)
        {
            p.Frame = frameCount;
            try
            {
                if (p.Routine.MoveNext())
                {
                    p.Wait = p.Routine.Current;
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            routines.Remove(p);
        }
    }
}
