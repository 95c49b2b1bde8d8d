// Stand-in for the Unity engine's player loop (no Unity counterpart as an API): the host program
// drives it through this class. It keeps the scene's root objects, calls the scripts' messages
// (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy...) by name, runs coroutines and
// Invoke, destroys objects at the end of the frame, and builds unwritten content.
//
// Unwritten content: the objects of the first scene and of listed prefabs stand for scene content
// that is not written. On such an object Transform.Find makes blank children along a missing
// path, GetComponent of an engine type (a concrete type of this assembly, or the game's own
// subclass of one) adds a blank one (GetComponentInChildren on a child named after the type, as
// a button's "Text"), and before Awake each null serialized field (public or [SerializeField]) of
// a listed script, unless listed None, is filled: a Component or GameObject field
// with a child named after the field (made blank if missing), an array or List with an empty one,
// a string with "", a [Serializable] class with a new instance. Objects the code makes itself are
// left as they are.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine.StandIn
{
    public static class Engine
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>The scene's root objects, in order.</summary>
        internal static readonly List<GameObject> roots = new List<GameObject>();

        private static readonly List<Behaviour> behaviours = new List<Behaviour>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        private static readonly List<Invocation> invokes = new List<Invocation>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        private static readonly Dictionary<string, Type> scripts = new Dictionary<string, Type>();
        private static int frame;
        private static float fixedTime;
        private static bool quitAsked;

        private sealed class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float time;
        }

        /// <summary>True once Application.Quit went through (no OnApplicationQuit cancelled
        /// it); the host then ends its loop.</summary>
        public static bool HasQuit { get; private set; }

        /// <summary>Sets Application.dataPath, streamingAssetsPath and persistentDataPath (the
        /// last is made if missing; PlayerPrefs are saved there).</summary>
        public static void SetPaths(string dataPath, string streamingAssetsPath, string persistentDataPath)
        {
            Application.dataPath = dataPath;
            Application.streamingAssetsPath = streamingAssetsPath;
            Application.persistentDataPath = persistentDataPath;
            Directory.CreateDirectory(persistentDataPath);
        }

        /// <summary>Builds the first scene from a listing file (format in AssetBundle.cs; the
        /// scene is named after the file) as unwritten content and wakes it.</summary>
        public static void LoadScene(string listingPath)
        {
            SceneManagement.SceneManager.activeName = Path.GetFileNameWithoutExtension(listingPath);
            Listing listing = Listing.Parse(File.ReadAllLines(listingPath));
            foreach (GameObject root in listing.Build())
            {
                Place(root);
            }
        }

        /// <summary>Queues a key press for the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            Input.queued.Add(new KeyValuePair<KeyCode, bool>(key, true));
        }

        /// <summary>Queues a key release; a key pressed and released before one frame is seen
        /// held in that frame and released in the next.</summary>
        public static void ReleaseKey(KeyCode key)
        {
            Input.queued.Add(new KeyValuePair<KeyCode, bool>(key, false));
        }

        /// <summary>Text that Input.inputString gives during the next frame.</summary>
        public static void TypeText(string text)
        {
            Input.typedNext += text;
        }

        /// <summary>Runs one frame: input, Start, FixedUpdate, Update, Invoke, coroutines,
        /// LateUpdate, end-of-frame coroutines, destruction, quit.</summary>
        public static void RunFrame(float deltaTime)
        {
            frame++;
            Time.deltaTime = deltaTime;
            Time.time += Time.deltaTime;
            Input.BeginFrame();
            SceneManagement.SceneManager.LoadPending();
            Behaviour[] list = behaviours.ToArray();
            if (frame == 1)
            {
                foreach (Behaviour b in list)
                {
                    if (b.enableCalled)
                    {
                        Send(b, "OnApplicationFocus", true);
                    }
                }
            }
            foreach (Behaviour b in list)
            {
                if (b.enableCalled && !b.started && !b.destroyed)
                {
                    b.started = true;
                    MethodInfo start = Method(b.GetType(), "Start", 0);
                    if (start != null && Call(b, start, null) is IEnumerator routine && b is MonoBehaviour mb)
                    {
                        StartCoroutine(mb, routine, "Start");
                    }
                }
            }
            for (fixedTime += Time.deltaTime; fixedTime >= 0.02f; fixedTime -= 0.02f)
            {
                Broadcast(list, "FixedUpdate");
                Physics.SimulateTriggers();
            }
            Broadcast(list, "Update");
            foreach (Invocation inv in invokes.ToArray())
            {
                if (inv.time <= Time.time && invokes.Remove(inv) && !inv.target.destroyed)
                {
                    CallByName(inv.target, inv.method, null);
                }
            }
            ResumeCoroutines(false);
            Broadcast(list, "LateUpdate");
            ResumeCoroutines(true);
            foreach (KeyValuePair<Object, float> entry in destroyQueue.ToArray())
            {
                if (entry.Value <= Time.time)
                {
                    destroyQueue.Remove(entry);
                    DestroyNow(entry.Key);
                }
            }
            behaviours.RemoveAll(b => b.destroyed);
            if (quitAsked)
            {
                quitAsked = false;
                Application.cancelled = false;
                Broadcast(behaviours.ToArray(), "OnApplicationQuit");
                if (!Application.cancelled)
                {
                    HasQuit = true;
                    foreach (GameObject root in roots.ToArray())
                    {
                        DestroyNow(root);
                    }
                }
            }
        }

        internal static void RequestQuit()
        {
            quitAsked = true;
        }

        private static void Broadcast(Behaviour[] list, string message)
        {
            foreach (Behaviour b in list)
            {
                if (b.enableCalled && b.started && !b.destroyed)
                {
                    Send(b, message);
                }
            }
        }

        /// <summary>Finds the method of that name on the object's most derived type that has
        /// one, any access; null if none.</summary>
        private static MethodInfo Method(Type type, string name, int parameters)
        {
            (Type, string, int) key = (type, name, parameters);
            MethodInfo found;
            if (!methods.TryGetValue(key, out found))
            {
                for (Type t = type; found == null && t != null && t != typeof(Object); t = t.BaseType)
                {
                    found = t.GetMethods(Members).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
                }
                methods[key] = found;
            }
            return found;
        }

        /// <summary>Calls a message if the component's script has it; an exception is logged, as
        /// the engine does, and the frame goes on.</summary>
        internal static void Send(Component c, string message, object arg = null)
        {
            MethodInfo m = Method(c.GetType(), message, arg == null ? 0 : 1);
            if (m != null)
            {
                Call(c, m, arg == null ? null : new[] { arg });
            }
        }

        private static object Call(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        /// <summary>Calls a method by name (Invoke, StartCoroutine(string)), with one argument
        /// when value is given.</summary>
        internal static object CallByName(MonoBehaviour target, string name, object value)
        {
            MethodInfo m = Method(target.GetType(), name, value == null ? 0 : 1);
            if (m == null)
            {
                Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + name + " couldn't be called.");
                return null;
            }
            return Call(target, m, value == null ? null : new[] { value });
        }

        // ---- components and activity ----

        internal static bool IsEngineType(Type type)
        {
            return type.Assembly == typeof(Object).Assembly;
        }

        /// <summary>Whether GetComponent on unwritten content may add a blank one: a concrete
        /// engine component, or the game's own subclass of one (src's Button, Toggle...).</summary>
        internal static bool CanAddBlank(Type type)
        {
            return (IsEngineType(type) || (type.BaseType != null && IsEngineType(type.BaseType) && !type.BaseType.IsAbstract))
                && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !typeof(Transform).IsAssignableFrom(type)
                && type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component);
        }

        internal static Component AddComponent(GameObject go, Type type, bool content)
        {
            if (type == typeof(RectTransform) && !(go.transformComponent is RectTransform))
            {
                ReplaceTransform(go);
                return go.transformComponent;
            }
            if (typeof(Transform).IsAssignableFrom(type))
            {
                return go.transformComponent;
            }
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
            {
                Debug.LogError("AddComponent asking for invalid type " + type.Name);
                return null;
            }
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if ((object)go.Find(require.requiredType) == null)
                {
                    AddComponent(go, require.requiredType, content);
                }
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObjectValue = go;
            c.isContent = content;
            go.components.Add(c);
            if (go.activeInHierarchy)
            {
                Wake(c);
            }
            return c;
        }

        /// <summary>AddComponent&lt;RectTransform&gt; turns the object's Transform into a
        /// RectTransform in place.</summary>
        private static void ReplaceTransform(GameObject go)
        {
            Transform old = go.transformComponent;
            RectTransform rt = new RectTransform();
            rt.gameObjectValue = go;
            rt.parentValue = old.parentValue;
            rt.children.AddRange(old.children);
            rt.localPosition = old.localPosition;
            rt.localRotation = old.localRotation;
            rt.localScale = old.localScale;
            foreach (Transform child in rt.children)
            {
                child.parentValue = rt;
            }
            if ((object)old.parentValue != null)
            {
                List<Transform> siblings = old.parentValue.children;
                siblings[siblings.IndexOf(old)] = rt;
            }
            go.components[0] = rt;
            go.transformComponent = rt;
            old.destroyed = true;
        }

        /// <summary>Awake once (after filling unwritten fields), then OnEnable if enabled.</summary>
        private static void Wake(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                if (c.isContent && !IsEngineType(c.GetType()))
                {
                    FillFields(c);
                }
                if (c is Behaviour behaviour)
                {
                    behaviours.Add(behaviour);
                }
                Send(c, "Awake");
            }
            if (c is Behaviour b && b.enabled && !b.enableCalled && !b.destroyed && b.gameObjectValue.activeInHierarchy)
            {
                b.enableCalled = true;
                Send(b, "OnEnable");
            }
        }

        private static void Disable(Behaviour b)
        {
            if (b.enableCalled)
            {
                b.enableCalled = false;
                Send(b, "OnDisable");
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if ((object)b.gameObjectValue == null || !b.gameObjectValue.activeInHierarchy)
            {
                return;
            }
            if (b.enabled)
            {
                Wake(b);
            }
            else
            {
                Disable(b);
            }
        }

        /// <summary>After SetActive or SetParent: wakes or disables the tree if its activity in
        /// the hierarchy changed.</summary>
        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (now && !wasActive)
            {
                Activate(go);
            }
            else if (!now && wasActive)
            {
                Deactivate(go);
            }
        }

        private static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (!c.destroyed && go.activeInHierarchy)
                {
                    Wake(c);
                }
            }
            foreach (Transform child in go.transformComponent.children.ToArray())
            {
                Activate(child.gameObjectValue);
            }
        }

        private static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is Behaviour b)
                {
                    Disable(b);
                }
                if (c is MonoBehaviour mb)
                {
                    StopCoroutines(mb, co => true);
                }
            }
            foreach (Transform child in go.transformComponent.children.ToArray())
            {
                if (child.gameObjectValue.activeSelf)
                {
                    Deactivate(child.gameObjectValue);
                }
            }
        }

        internal static GameObject FindInScene(Predicate<GameObject> match)
        {
            foreach (GameObject root in roots.ToArray())
            {
                GameObject found = FindActive(root, match);
                if ((object)found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private static GameObject FindActive(GameObject go, Predicate<GameObject> match)
        {
            if (!go.activeSelf || go.destroyed)
            {
                return null;
            }
            if (match(go))
            {
                return go;
            }
            foreach (Transform child in go.transformComponent.children)
            {
                GameObject found = FindActive(child.gameObjectValue, match);
                if ((object)found != null)
                {
                    return found;
                }
            }
            return null;
        }

        // ---- destruction ----

        internal static void QueueDestroy(Object obj, float delay)
        {
            destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        /// <summary>OnDisable and OnDestroy, then the object is gone (equals null).</summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy)
                {
                    Deactivate(go);
                }
                DestroyTree(go);
                go.transformComponent.Attach(null);
                roots.Remove(go);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed.");
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b)
                {
                    Disable(b);
                }
                if (c is MonoBehaviour mb)
                {
                    StopCoroutines(mb, co => true);
                    invokes.RemoveAll(i => i.target == mb);
                }
                if (c.awoken)
                {
                    Send(c, "OnDestroy");
                }
                c.destroyed = true;
                c.gameObjectValue.components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void DestroyTree(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    StopCoroutines(mb, co => true);
                    invokes.RemoveAll(i => i.target == mb);
                }
                if (c.awoken && !(c is Transform))
                {
                    Send(c, "OnDestroy");
                }
                c.destroyed = true;
            }
            foreach (Transform child in go.transformComponent.children.ToArray())
            {
                DestroyTree(child.gameObjectValue);
            }
        }

        /// <summary>Unloading a scene: destroys every root not kept by DontDestroyOnLoad.</summary>
        internal static void DestroySceneRoots()
        {
            foreach (GameObject root in roots.ToArray())
            {
                if (!root.keepOnLoad)
                {
                    DestroyNow(root);
                }
            }
        }

        // ---- coroutines and Invoke ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            if (owner.destroyed || !owner.gameObjectValue.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(owner, routine, methodName);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        /// <summary>Runs the coroutine up to its next wait: a nested IEnumerator runs inside it,
        /// another Coroutine is waited for, anything else is a wait the frame loop checks.</summary>
        private static void Step(Coroutine co)
        {
            co.waitFor = null;
            co.stepFrame = frame;
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(co);
                    return;
                }
                if (co.done)
                {
                    return;
                }
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0)
                    {
                        Finish(co);
                    }
                    continue;
                }
                object value = top.Current;
                if (value is IEnumerator nested && !(value is CustomYieldInstruction))
                {
                    co.stack.Push(nested);
                    continue;
                }
                if (value is Coroutine other)
                {
                    if (other.done)
                    {
                        continue;
                    }
                    other.waiters.Add(co);
                }
                else if (value is WaitForSeconds wait)
                {
                    co.resumeTime = Time.time + wait.seconds;
                }
                co.waitFor = value;
                return;
            }
        }

        private static void Finish(Coroutine co)
        {
            co.done = true;
            coroutines.Remove(co);
            foreach (Coroutine waiter in co.waiters.ToArray())
            {
                if (!waiter.done && waiter.waitFor == co)
                {
                    Step(waiter);
                }
            }
        }

        private static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || (co.waitFor is WaitForEndOfFrame) != endOfFrame || (!endOfFrame && co.stepFrame == frame))
                {
                    continue;
                }
                object w = co.waitFor;
                bool ready = w is WaitForSeconds ? Time.time >= co.resumeTime
                    : w is Coroutine other ? other.done
                    : w is CustomYieldInstruction custom ? !custom.keepWaiting
                    : w is AsyncOperation op ? op.isDone
                    : true;
                if (ready)
                {
                    Step(co);
                }
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.owner == owner && match(co))
                {
                    co.done = true;
                    coroutines.Remove(co);
                }
            }
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float time)
        {
            invokes.Add(new Invocation { target = target, method = method, time = Time.time + time });
        }

        // ---- unwritten content ----

        /// <summary>A blank child of unwritten content.</summary>
        internal static GameObject CreateBlank(string name, Transform parent)
        {
            GameObject go = new GameObject(name, true, parent.gameObjectValue.isAsset);
            go.unwritten = true;
            go.transformComponent.Attach(parent);
            return go;
        }

        private static void FillFields(Component c)
        {
            for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Members))
                {
                    if (!ObjectCloner.IsSerialized(f, false) || f.GetValue(c) != null || c.noneFields.Contains(f.Name))
                    {
                        continue;
                    }
                    Type ft = f.FieldType;
                    object value = null;
                    if (ft == typeof(GameObject) || (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract))
                    {
                        if (c.fillDepth < 4)
                        {
                            value = BlankFor(c, f.Name, ft);
                        }
                    }
                    else if (ft.IsArray)
                    {
                        value = Array.CreateInstance(ft.GetElementType(), 0);
                    }
                    else if (ft == typeof(string))
                    {
                        value = "";
                    }
                    else if ((ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                        || (ft.IsClass && !ft.IsAbstract && ft.IsSerializable && !typeof(Object).IsAssignableFrom(ft) && !typeof(Delegate).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null))
                    {
                        value = Activator.CreateInstance(ft);
                    }
                    if (value != null)
                    {
                        f.SetValue(c, value);
                    }
                }
            }
        }

        private static object BlankFor(Component owner, string name, Type type)
        {
            Transform child = owner.transform.Find(name);
            if (type == typeof(GameObject))
            {
                return child.gameObjectValue;
            }
            if (typeof(Transform).IsAssignableFrom(type))
            {
                return child;
            }
            Component found = child.gameObjectValue.Find(type);
            if ((object)found == null)
            {
                found = AddComponent(child.gameObjectValue, type, true);
                found.fillDepth = owner.fillDepth + 1;
            }
            return found;
        }

        /// <summary>Finds a script type by its name (or full name) in the loaded assemblies and
        /// those the host references.</summary>
        internal static Type ScriptType(string name)
        {
            Type found;
            if (scripts.TryGetValue(name, out found))
            {
                return found;
            }
            Assembly entry = Assembly.GetEntryAssembly();
            if (entry != null)
            {
                foreach (AssemblyName reference in entry.GetReferencedAssemblies())
                {
                    Assembly.Load(reference);
                }
            }
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(x => x != null).ToArray();
                }
                found = types.FirstOrDefault(x => (x.FullName == name || x.Name == name) && typeof(Component).IsAssignableFrom(x));
                if (found != null)
                {
                    break;
                }
            }
            // A full name wins over a short one: "Button" is the game's own Button (global
            // namespace), "UnityEngine.UI.Button" the engine's.
            found = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name, false)).FirstOrDefault(x => x != null && typeof(Component).IsAssignableFrom(x)) ?? found;
            scripts[name] = found;
            return found;
        }

        /// <summary>Moves a built tree (held as an asset) into the scene and wakes it.</summary>
        internal static void Place(GameObject root)
        {
            SetAsset(root, false);
            roots.Add(root);
            Activate(root);
        }

        private static void SetAsset(GameObject go, bool isAsset)
        {
            go.isAsset = isAsset;
            foreach (Transform child in go.transformComponent.children)
            {
                SetAsset(child.gameObjectValue, isAsset);
            }
        }
    }
}
