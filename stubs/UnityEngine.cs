// Stand-in for the Unity engine core (UnityEngine): objects, components, messages, coroutines,
// the frame loop, input, PlayerPrefs, maths, GUI drawing and the few asset types src/ uses.
// It is not Unity: it holds only the members src/ calls, plus the Engine class through which the
// host program (example/) plays Unity's part: registering scenes, running frames, feeding input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>The host's side of the stand-in: scenes, frames, input and output.</summary>
    public static class Engine
    {
        public static TextWriter Out = Console.Out;
        public static TextWriter Err = Console.Error;
        internal const float FrameTime = 1f / 60f;

        internal static int Frame;
        /// <summary>Seconds of game time: frames at 60 a second.</summary>
        internal static double Now { get { return Frame / 60.0; } }
        internal static int FixedSteps;
        internal static bool InEndOfFrame;
        internal static int Loading;

        internal static readonly List<GameObject> Scene = new List<GameObject>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static readonly List<Object> ToDestroy = new List<Object>();
        internal static readonly Dictionary<string, Action> SceneBuilders = new Dictionary<string, Action>();
        internal static readonly List<string> SceneOrder = new List<string>();
        internal static string ActiveScene;
        internal static string PendingScene;
        static readonly HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();

        // Input for the frame being run, set by the host.
        public static readonly List<Touch> Touches = new List<Touch>();
        public static Vector3 MousePosition;
        public static bool MouseDown, MouseUp;
        public static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();

        public static bool QuitRequested;
        /// <summary>What OnGUI drew in the last frame.</summary>
        public static readonly List<string> Drawn = new List<string>();
        internal static readonly List<string> drawing = new List<string>();

        public static void RegisterScene(string name, Action build)
        {
            if (!SceneBuilders.ContainsKey(name)) SceneOrder.Add(name);
            SceneBuilders[name] = build;
        }

        /// <summary>Live objects of the scene (not assets), in creation order.</summary>
        public static IEnumerable<GameObject> Objects { get { return Scene.Where(g => !g.destroyed && !g.isAsset).ToList(); } }

        /// <summary>Drops every object and all engine state, then reloads PlayerPrefs.</summary>
        public static void Reset()
        {
            foreach (GameObject g in Scene.ToList()) if (g.transform.parent == null) DestroyNow(g);
            Scene.Clear(); Coroutines.Clear(); ToDestroy.Clear(); overlaps.Clear();
            Frame = 0; FixedSteps = 0; QuitRequested = false; ActiveScene = null; PendingScene = null;
            Touches.Clear(); KeysDown.Clear(); MouseDown = MouseUp = false; Drawn.Clear();
            PlayerPrefs.Load();
        }

        /// <summary>Loads a scene now: the old one is destroyed, the new one built and awoken.</summary>
        public static void LoadScene(string name)
        {
            Action build;
            if (!SceneBuilders.TryGetValue(name, out build)) { Err.WriteLine("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings"); return; }
            if (ActiveScene != null)
            {
                foreach (GameObject g in Scene.ToList()) if (!g.destroyed && g.transform.parent == null) DestroyNow(g);
                Scene.RemoveAll(g => g.destroyed);
                SceneManagement.SceneManager.RaiseUnloaded(SceneManagement.SceneManager.Make(ActiveScene));
            }
            ActiveScene = name;
            List<GameObject> built;
            Loading++;
            int first = Scene.Count;
            try { build(); }
            finally { Loading--; built = Scene.Skip(first).ToList(); }
            foreach (GameObject g in built) if (!g.destroyed && g.activeInHierarchy) g.Awaken(false);
            SceneManagement.SceneManager.RaiseLoaded(SceneManagement.SceneManager.Make(name));
        }

        /// <summary>Marks an object and its children as an asset (a prefab): no messages, not found.</summary>
        public static T Asset<T>(T obj) where T : Object
        {
            GameObject g = obj as GameObject ?? (obj as Component)?.gameObject;
            if (g != null) foreach (GameObject c in g.Tree()) c.isAsset = true;
            return obj;
        }

        /// <summary>Runs one frame of game time.</summary>
        public static void Step()
        {
            Frame++;
            if (Touches.Count > 0) MousePosition = Touches[0].position;
            List<MonoBehaviour> live = Behaviours();
            foreach (MonoBehaviour b in live)
                if (!b.started && b.Runs) { b.started = true; Messages.Send(b, "Start"); }
            while (FixedSteps < Frame * 5 / 6)
            {
                FixedSteps++;
                foreach (MonoBehaviour b in Behaviours()) if (b.started && b.Runs) Messages.Send(b, "FixedUpdate");
                Triggers();
            }
            foreach (MonoBehaviour b in Behaviours()) if (b.started && b.Runs) Messages.Send(b, "Update");
            RunCoroutines(false);
            foreach (MonoBehaviour b in Behaviours()) if (b.started && b.Runs) Messages.Send(b, "LateUpdate");
            drawing.Clear();
            foreach (MonoBehaviour b in Behaviours()) if (b.started && b.Runs) Messages.Send(b, "OnGUI");
            Drawn.Clear(); Drawn.AddRange(drawing);
            InEndOfFrame = true;
            RunCoroutines(true);
            InEndOfFrame = false;
            foreach (Object o in ToDestroy.ToList()) DestroyNow(o);
            ToDestroy.Clear();
            Scene.RemoveAll(g => g.destroyed);
            if (PendingScene != null) { string s = PendingScene; PendingScene = null; LoadScene(s); }
        }

        internal const float FixedTime = 0.02f;

        /// <summary>Runs frames for that many seconds of game time.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames && !QuitRequested; i++) Step();
        }

        /// <summary>Sends a message to every live component, as Unity does for application events.</summary>
        public static void Broadcast(string message, object arg)
        {
            foreach (MonoBehaviour b in Behaviours()) if (b.awoken) Messages.Send(b, message, arg);
        }

        public static void Quit()
        {
            foreach (MonoBehaviour b in Behaviours()) if (b.awoken) Messages.Send(b, "OnApplicationQuit");
            PlayerPrefs.Save();
        }

        internal static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject g in Scene.ToList())
                if (!g.destroyed && !g.isAsset && g.activeInHierarchy)
                    foreach (Component c in g.components.ToList()) if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
            return list;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in Coroutines.ToList())
            {
                if (c.done || c.endOfFrame != endOfFrame) continue;
                if (c.waitFor != null ? !c.waitFor.done : (c.readyFrame > Frame || c.readyTime > Now + 1e-6)) continue;
                c.Advance();
            }
            Coroutines.RemoveAll(c => c.done);
        }

        static void Triggers()
        {
            List<Collider> all = Scene.Where(g => !g.destroyed && !g.isAsset && g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    // A pair counts once either collider is a trigger; Unity also needs a
                    // Rigidbody on one of the two objects.
                    if (!(a.isTrigger || b.isTrigger) || !a.Overlaps(b)) continue;
                    now.Add((a, b));
                    if (overlaps.Contains((a, b))) continue;
                    // Only OnTriggerEnter is sent, to both objects, on the first fixed step of an
                    // overlap; OnTriggerStay and OnTriggerExit, which Unity sends, are never sent
                    // here.
                    foreach (Component x in a.gameObject.components.ToList()) if (x is MonoBehaviour) Messages.Send((MonoBehaviour)x, "OnTriggerEnter", b);
                    foreach (Component x in b.gameObject.components.ToList()) if (x is MonoBehaviour) Messages.Send((MonoBehaviour)x, "OnTriggerEnter", a);
                }
            overlaps.Clear();
            overlaps.UnionWith(now);
        }

        internal static void DestroyNow(Object o)
        {
            if (ReferenceEquals(o, null) || o.destroyed) return;
            GameObject g = o as GameObject;
            if (g != null)
            {
                foreach (GameObject c in g.Tree().ToList())
                {
                    foreach (Component comp in c.components.ToList())
                    {
                        MonoBehaviour b = comp as MonoBehaviour;
                        // Destroying sends OnDisable but never OnDestroy, which Unity sends to
                        // each awoken behaviour it destroys.
                        if (b != null) { if (b.enabledCalled) { b.enabledCalled = false; Messages.Send(b, "OnDisable"); } b.StopAllCoroutines(); }
                        comp.destroyed = true;
                    }
                    c.destroyed = true;
                }
                if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
                return;
            }
            Component co = o as Component;
            if (co != null && !(co is Transform))
            {
                MonoBehaviour b = co as MonoBehaviour;
                if (b != null) { if (b.enabledCalled) { b.enabledCalled = false; Messages.Send(b, "OnDisable"); } b.StopAllCoroutines(); }
                co.gameObject.components.Remove(co);
            }
            o.destroyed = true;
        }

        public static void LogException(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Err.WriteLine(e.GetType().Name + ": " + e.Message);
            foreach (string frame in (e.StackTrace ?? "").Split('\n'))
                if (!frame.Contains(" System.Reflection.") && !frame.Contains(" UnityEngine.Messages.")) Err.WriteLine(frame.TrimEnd());
        }
    }

    /// <summary>Calls Unity messages by name: the most-derived declaration, private ones too.</summary>
    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        public static MethodInfo Find(Type type, string name)
        {
            MethodInfo m;
            if (cache.TryGetValue((type, name), out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            cache[(type, name)] = m;
            return m;
        }

        /// <summary>Calls the message if the component has it; returns whether it had it.</summary>
        public static bool Send(MonoBehaviour target, string name, object arg = null)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null) return false;
            try
            {
                object r = m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { arg });
                IEnumerator routine = r as IEnumerator;
                if (routine != null) target.StartCoroutine(routine);
            }
            catch (Exception e) { Engine.LogException(e); }
            return true;
        }
    }

    public class Object
    {
        string ownName;
        internal bool destroyed;

        public virtual string name { get { return ownName; } set { ownName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object ? this == (Object)other : other == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public static implicit operator bool(Object o) { return o != null; }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Cloner.Clone(original, null);
        }

        /// <summary>
        /// The rotation is ignored; Unity gives the copy that rotation.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Cloner.Clone(original, position);
        }

        public static void Destroy(Object obj)
        {
            if (obj != null && !Engine.ToDestroy.Contains(obj)) Engine.ToDestroy.Add(obj);
        }
    }

    /// <summary>Instantiate: copies an object's tree, its components and their serialized fields.</summary>
    static class Cloner
    {
        public static T Clone<T>(T original, Vector3? position) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType());
                CopyFields(original, copy, new Dictionary<Object, Object>(), typeof(Object));
                copy.name = original.name + "(Clone)";
                return (T)copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            Engine.Loading++;
            GameObject root;
            try
            {
                root = Tree(source, null, map);
                foreach (KeyValuePair<Object, Object> pair in map.ToList())
                    if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map, pair.Key is Transform ? typeof(Transform) : typeof(MonoBehaviour));
            }
            finally { Engine.Loading--; }
            root.name = source.name + "(Clone)";
            if (position.HasValue) root.transform.position = position.Value;
            else root.transform.localPosition = source.transform.localPosition;
            if (Engine.Loading == 0 && root.activeInHierarchy) root.Awaken(true);
            return (T)map[original];
        }

        static GameObject Tree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(source.name, source.transform.GetType());
            g.tag = source.tag;
            g.SetActiveSilently(source.activeSelf);
            map[source] = g;
            map[source.transform] = g.transform;
            g.transform.localPosition = source.transform.localPosition;
            g.transform.eulerAngles = source.transform.eulerAngles;
            g.transform.localScale = source.transform.localScale;
            if (parent != null) { g.transform.parent_ = parent; parent.children.Add(g.transform); }
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType());
                copy.go = g;
                g.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children.ToList()) Tree(child.gameObject, g.transform, map);
            return g;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map, Type stopAt)
        {
            bool engineType = from.GetType().Assembly == typeof(Object).Assembly;
            for (Type t = from.GetType(); t != null && t != stopAt && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || !(engineType || f.IsPublic)) continue;
                    // Values other than engine Objects, arrays and generic lists are assigned as
                    // they are, so a class instance or dictionary held in a field is shared by the
                    // original and the copy; Unity gives the copy its own copy of serializable
                    // class values and leaves fields it can't serialize, such as dictionaries, at
                    // the values the new object's initializers give.
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if (!ReferenceEquals(o, null)) { Object m; return map.TryGetValue(o, out m) ? m : o; }
            Array a = value as Array;
            if (a != null)
            {
                Array copy = (Array)a.Clone();
                if (typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                    for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            IList list = value as IList;
            if (list != null && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object x in list) copy.Add(Remap(x, map));
                return copy;
            }
            return value;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;
        bool active = true;
        public string tag = "Untagged";

        public GameObject(string name) : this(name, typeof(Transform)) { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Type t = components.FirstOrDefault(c => typeof(Transform).IsAssignableFrom(c)) ?? typeof(Transform);
            Transform tr = (Transform)Activator.CreateInstance(t);
            tr.go = this;
            this.components.Add(tr);
            Engine.Scene.Add(this);
            foreach (Type c in components) if (!typeof(Transform).IsAssignableFrom(c)) AddComponent(c);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        internal IEnumerable<GameObject> Tree()
        {
            yield return this;
            foreach (Transform c in transform.children.ToList())
                foreach (GameObject g in c.gameObject.Tree()) yield return g;
        }

        internal void SetActiveSilently(bool value) { active = value; }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (was == activeInHierarchy || destroyed) return;
            if (value) { if (Engine.Loading == 0) Awaken(true); }
            else
                foreach (GameObject g in Tree().ToList())
                {
                    if (!g.active) continue;
                    foreach (Component c in g.components.ToList())
                    {
                        MonoBehaviour b = c as MonoBehaviour;
                        if (b == null) continue;
                        if (b.enabledCalled) { b.enabledCalled = false; Messages.Send(b, "OnDisable"); }
                        b.StopAllCoroutines();
                    }
                }
        }

        /// <summary>Runs Awake and OnEnable on every component that is now active.</summary>
        internal void Awaken(bool tree)
        {
            IEnumerable<GameObject> list = tree ? Tree().ToList() : new List<GameObject> { this };
            foreach (GameObject g in list)
            {
                if (g.destroyed || g.isAsset || !g.activeInHierarchy) continue;
                foreach (Component c in g.components.ToList())
                {
                    MonoBehaviour b = c as MonoBehaviour;
                    if (b == null || b.destroyed) continue;
                    if (!b.awoken) { b.awoken = true; Messages.Send(b, "Awake"); }
                    if (b.enabled && !b.enabledCalled && g.activeInHierarchy) { b.enabledCalled = true; Messages.Send(b, "OnEnable"); }
                }
            }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.go = this;
            components.Add(c);
            if (Engine.Loading == 0 && activeInHierarchy && !isAsset) Awaken(false);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public bool CompareTag(string tag) { return this.tag == tag; }

        public static GameObject FindWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws.
            return Engine.Scene.FirstOrDefault(g => !g.destroyed && !g.isAsset && g.activeInHierarchy && g.tag == tag);
        }

        /// <summary>Finds an active object by name, or by a path of names separated by '/'.</summary>
        public static GameObject Find(string name)
        {
            bool rooted = name.StartsWith("/");
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject g in Engine.Scene)
            {
                if (g.destroyed || g.isAsset || !g.activeInHierarchy) continue;
                Transform t = g.transform;
                int i = parts.Length - 1;
                while (i >= 0 && t != null && t.name == parts[i]) { t = t.parent; i--; }
                if (i < 0 && (!rooted || t == null)) return g;
            }
            return null;
        }

        /// <summary>The object's path from its root, names joined by '/'.</summary>
        public string Path()
        {
            return transform.parent == null ? name : transform.parent.gameObject.Path() + "/" + name;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public bool CompareTag(string tag) { return go.CompareTag(tag); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                MonoBehaviour b = this as MonoBehaviour;
                if (b == null || !b.awoken || !go.activeInHierarchy) return;
                if (value && !b.enabledCalled) { b.enabledCalled = true; Messages.Send(b, "OnEnable"); }
                if (!value && b.enabledCalled) { b.enabledCalled = false; Messages.Send(b, "OnDisable"); }
            }
        }
        public bool isActiveAndEnabled { get { return isEnabled && go.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enabledCalled;

        internal bool Runs { get { return awoken && enabled && !destroyed && !go.destroyed && go.activeInHierarchy; } }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!go.activeInHierarchy)
            {
                Engine.Err.WriteLine("Coroutine couldn't be started because the the game object '" + go.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = this };
            c.stack.Push(routine);
            Engine.Coroutines.Add(c);
            c.Advance();
            return c;
        }

        public void StopCoroutine(Coroutine routine) { routine.done = true; }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in Engine.Coroutines) if (c.owner == (object)this) c.done = true;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done, endOfFrame;
        internal int readyFrame;
        internal double readyTime;
        internal Coroutine waitFor;

        internal void Advance()
        {
            waitFor = null;
            while (!done)
            {
                bool more;
                try { more = stack.Peek().MoveNext(); }
                catch (Exception e) { Engine.LogException(e); done = true; return; }
                if (done) return;
                if (!more) { stack.Pop(); if (stack.Count == 0) { done = true; return; } continue; }
                object y = stack.Peek().Current;
                IEnumerator nested = y as IEnumerator;
                if (nested != null) { stack.Push(nested); continue; }
                endOfFrame = y is WaitForEndOfFrame;
                readyFrame = endOfFrame && !Engine.InEndOfFrame ? Engine.Frame : Engine.Frame + 1;
                readyTime = y is WaitForSeconds ? Engine.Now + ((WaitForSeconds)y).seconds : 0;
                if (y is WaitForSeconds) readyFrame = 0;
                waitFor = y as Coroutine;
                return;
            }
        }
    }

    public class Transform : Component
    {
        internal Transform parent_;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 local;
        /// <summary>
        /// eulerAngles is the object's own setting and is never combined with its parents', unlike
        /// Unity, where it is the world rotation.
        /// </summary>
        public Vector3 eulerAngles;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 localPosition { get { return local; } set { local = value; } }
        public Vector3 position
        {
            // A parent's rotation and scale are ignored, so a world position is just the local
            // positions up the chain added together; Unity applies each parent's rotation and
            // scale as well.
            get { return parent_ == null ? local : parent_.position + local; }
            set { local = parent_ == null ? value : value - parent_.position; }
        }

        public Transform parent { get { return parent_; } set { SetParent(value); } }

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            bool wasActive = go.activeInHierarchy;
            if (parent_ != null) parent_.children.Remove(this);
            parent_ = newParent;
            if (newParent != null) newParent.children.Add(this);
            position = world;
            if (!wasActive && go.activeInHierarchy && Engine.Loading == 0) go.Awaken(true);
        }

        /// <summary>Moves in the object's own space: its rotation turns the direction.</summary>
        public void Translate(Vector3 translation)
        {
            float rx = eulerAngles.x * (float)Math.PI / 180f, ry = eulerAngles.y * (float)Math.PI / 180f, rz = eulerAngles.z * (float)Math.PI / 180f;
            Vector3 v = translation;
            v = new Vector3(v.x * (float)Math.Cos(rz) - v.y * (float)Math.Sin(rz), v.x * (float)Math.Sin(rz) + v.y * (float)Math.Cos(rz), v.z);
            v = new Vector3(v.x, v.y * (float)Math.Cos(rx) - v.z * (float)Math.Sin(rx), v.y * (float)Math.Sin(rx) + v.z * (float)Math.Cos(rx));
            v = new Vector3(v.x * (float)Math.Cos(ry) + v.z * (float)Math.Sin(ry), v.y, -v.x * (float)Math.Sin(ry) + v.z * (float)Math.Cos(ry));
            position = position + v;
        }
    }

    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }
        public Vector2 sizeDelta;
        /// <summary>
        /// anchoredPosition is only localPosition's x and y: the anchors and pivot, which Unity
        /// measures it from, play no part.
        /// </summary>
        public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            if (axis == Axis.Horizontal) sizeDelta.x = size; else sizeDelta.y = size;
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 left { get { return new Vector2(-1, 0); } }
        public static Vector2 right { get { return new Vector2(1, 0); } }
        public static Vector2 up { get { return new Vector2(0, 1); } }
        public static Vector2 down { get { return new Vector2(0, -1); } }
        public static float Distance(Vector2 a, Vector2 b) { return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y)); }
        public static Vector2 Lerp(Vector2 a, Vector2 b, float t) { t = Mathf.Clamp(t, 0, 1); return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t); }
        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static bool operator ==(Vector2 a, Vector2 b) { return Distance(a, b) < 1e-5f; }
        public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
        public override bool Equals(object o) { return o is Vector2 && this == (Vector2)o; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode(); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public override string ToString() { return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ")"; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp(t, 0, 1); return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t); }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

        /// <summary>A critically damped spring towards the target, reaching it in about smoothTime.</summary>
        public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
        {
            float dt = UnityEngine.Time.deltaTime;
            return new Vector3(Damp(current.x, target.x, ref currentVelocity.x, smoothTime, dt),
                Damp(current.y, target.y, ref currentVelocity.y, smoothTime, dt),
                Damp(current.z, target.z, ref currentVelocity.z, smoothTime, dt));
        }

        static float Damp(float current, float target, ref float velocity, float smoothTime, float dt)
        {
            float omega = 2f / Math.Max(0.0001f, smoothTime);
            float x = omega * dt;
            float decay = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
            float change = current - target;
            float temp = (velocity + omega * change) * dt;
            velocity = (velocity - omega * temp) * decay;
            float result = target + (change + temp) * decay;
            if ((target - current > 0) == (result > target)) { result = target; velocity = 0; }
            return result;
        }

        public override string ToString() { return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ", " + z.ToString("0.00") + ")"; }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static Color black { get { return new Color(0, 0, 0, 1); } }
        public static Color Lerp(Color a, Color b, float t)
        {
            t = Mathf.Clamp(t, 0, 1);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }
        public override string ToString() { return "RGBA(" + r.ToString("0.00") + ", " + g.ToString("0.00") + ", " + b.ToString("0.00") + ", " + a.ToString("0.00") + ")"; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public bool Contains(Vector2 point) { return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height; }
        public override string ToString() { return "(x:" + x + ", y:" + y + ", width:" + width + ", height:" + height + ")"; }
    }

    public enum TouchPhase { Began, Moved, Ended }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        public static int touchCount { get { return Engine.Touches.Count; } }
        public static Touch GetTouch(int index) { return Engine.Touches[index]; }
        public static Vector3 mousePosition { get { return Engine.MousePosition; } }
        // The first finger is also the mouse (Unity's simulateMouseWithTouches, on by default): its
        // position (kept after it lifts, set each frame by Engine.Step), its press and its release.
        public static bool GetMouseButtonDown(int button) { return button == 0 && (Engine.MouseDown || Finger(TouchPhase.Began)); }
        public static bool GetMouseButtonUp(int button) { return button == 0 && (Engine.MouseUp || Finger(TouchPhase.Ended)); }
        static bool Finger(TouchPhase phase) { return Engine.Touches.Count > 0 && Engine.Touches[0].phase == phase; }
        public static bool GetKeyDown(KeyCode key) { return Engine.KeysDown.Contains(key); }
    }

    public static class Time
    {
        public static float time { get { return (float)Engine.Now; } }
        /// <summary>
        /// Always one sixtieth of a second, inside FixedUpdate too, where Unity returns
        /// fixedDeltaTime; outside it, Unity's value follows the real frame time.
        /// </summary>
        public static float deltaTime { get { return Engine.FrameTime; } }
        public static float fixedDeltaTime { get { return Engine.FixedTime; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Out.WriteLine(message); }
        public static void LogWarning(object message) { Engine.Err.WriteLine("Warning: " + message); }
    }

    public static class Random
    {
        internal static System.Random random = new System.Random();
        /// <summary>An int from min (inclusive) to max (exclusive).</summary>
        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
        /// <summary>A float from min to max, both inclusive.</summary>
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
        public static int Min(int a, int b) { return Math.Min(a, b); }
        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1920 by 1080 screen; Unity gives the real window's size.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    /// <summary>Saved settings, kept in memory and in the file named by PLAYERPREFS.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();

        internal static string FilePath
        {
            get { return Environment.GetEnvironmentVariable("PLAYERPREFS") is string p && p != "" ? p : "playerprefs.txt"; }
        }

        internal static void Load()
        {
            values = new Dictionary<string, object>();
            if (!File.Exists(FilePath)) return;
            foreach (KeyValuePair<string, JsonElement> pair in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)))
                values[pair.Key] = pair.Value.ValueKind == JsonValueKind.Number ? (object)pair.Value.GetInt32() : pair.Value.GetString();
        }

        internal static void Save()
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values, new JsonSerializerOptions { WriteIndented = true }));
        }

        internal static void DeleteAll() { values.Clear(); }

        public static int GetInt(string key) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : 0; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : ""; }
        public static void SetString(string key, string value) { values[key] = value ?? ""; }
    }

    public static class Application
    {
        /// <summary>
        /// Setting it changes nothing: every Engine.Step advances one sixtieth of a second, where
        /// Unity aims for the rate set here.
        /// </summary>
        public static int targetFrameRate;
        /// <summary>
        /// Only prints the address; Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Engine.Out.WriteLine("OpenURL: " + url); }
        /// <summary>
        /// Only stops Engine.Run's loop once the current frame is over; OnApplicationQuit and
        /// saving wait for Engine.Quit, where Unity quits and sends that message itself.
        /// </summary>
        public static void Quit() { Engine.QuitRequested = true; }
    }

    /// <summary>
    /// Unity gives null for a path with no asset behind it, which never happens here.
    /// </summary>
    public static class Resources
    {
        /// <summary>The art is missing: every load gives a blank placeholder texture of that name.</summary>
        public static Object Load(string path) { return new Texture2D { name = path }; }
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            // Public properties are written too, as System.Text.Json does by default; Unity's
            // JsonUtility writes only serialized fields and never properties.
            return JsonSerializer.Serialize(obj, obj == null ? typeof(object) : obj.GetType(), new JsonSerializerOptions { IncludeFields = true });
        }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class Texture : Object
    {
        /// <summary>
        /// A fixed 100 by 50 for every texture; in Unity the width and height are the image's own.
        /// </summary>
        public int width = 100;
        public int height = 50;
    }

    public class Texture2D : Texture { }
    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class RuntimeAnimatorController : Object { }
    public class AnimatorOverrideController : RuntimeAnimatorController { }

    public class TextAsset : Object
    {
        readonly string content;
        public TextAsset() : this("") { }
        public TextAsset(string text) { content = text; }
        public string text { get { return content; } }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        /// <summary>What was played, in order; nothing is heard.</summary>
        public readonly List<string> played = new List<string>();
        public void Play() { played.Add(clip == null ? "" : clip.name); }
        public void PlayOneShot(AudioClip clip) { played.Add(clip == null ? "" : clip.name); }
    }

    public enum AnimatorUpdateMode { UnscaledTime = 2 }

    /// <summary>A plain store of parameters: nothing is animated.</summary>
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public AnimatorUpdateMode updateMode;
        public string state = "";
        public readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        public bool isInitialized { get { return runtimeAnimatorController != null && isActiveAndEnabled; } }
        public bool GetBool(string name) { bool v; return parameters.TryGetValue(name, out v) && v; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        /// <summary>
        /// A trigger stays set until SetBool clears it, since no transition here consumes it as in
        /// Unity.
        /// </summary>
        public void SetTrigger(string name) { parameters[name] = true; }
        public void Play(string stateName) { state = stateName; }
    }

    public class Renderer : Component { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class ParticleSystem : Component
    {
        public int emitted;
        /// <summary>
        /// Only counts; no particles exist.
        /// </summary>
        public void Emit(int count) { emitted += count; }
    }

    public class Camera : Behaviour
    {
        const float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                // Camera.enabled isn't checked; Unity's main is the first enabled camera tagged
                // MainCamera.
                GameObject g = Engine.Scene.FirstOrDefault(x => !x.destroyed && !x.isAsset && x.activeInHierarchy && x.tag == "MainCamera" && x.GetComponent<Camera>() != null);
                return g == null ? null : g.GetComponent<Camera>();
            }
        }

        /// <summary>An orthographic camera: the screen's height spans twice orthographicSize.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // The orthographic size is fixed at 5 and the camera's rotation is ignored, where
            // Unity uses the camera's own projection and rotation.
            float unit = 2 * orthographicSize / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x - Screen.width / 2f) * unit, c.y + (position.y - Screen.height / 2f) * unit, position.z);
        }
    }

    /// <summary>A box collider: size around the position.</summary>
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;
        public bool enabled = true;

        internal bool Overlaps(Collider o)
        {
            Vector3 a = transform.position, b = o.transform.position;
            // Sizes are used as they are, in world units, and the boxes never turn; Unity scales a
            // box by its transform's scale and rotates it with the transform.
            return Math.Abs(a.x - b.x) * 2 < size.x + o.size.x && Math.Abs(a.y - b.y) * 2 < size.y + o.size.y && Math.Abs(a.z - b.z) * 2 < size.z + o.size.z;
        }
    }

    /// <summary>A box collider in 2D: size around the position plus offset.</summary>
    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        internal bool Contains(Vector2 p)
        {
            Vector2 c = (Vector2)transform.position + offset;
            // Scale and rotation are ignored here as well; Unity applies both.
            return Math.Abs(p.x - c.x) * 2 <= size.x && Math.Abs(p.y - c.y) * 2 <= size.y;
        }
    }

    public static class Physics2D
    {
        public static Collider2D OverlapPoint(Vector2 point)
        {
            foreach (GameObject g in Engine.Scene)
                if (!g.destroyed && !g.isAsset && g.activeInHierarchy)
                    foreach (Collider2D c in g.components.OfType<Collider2D>())
                        if (c.enabled && c.Contains(point)) return c;
            return null;
        }
    }

    public enum TextAnchor { MiddleCenter = 4 }
    public enum FontStyle { Bold = 1 }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public TextAnchor alignment;
        public bool wordWrap;
        public FontStyle fontStyle;
        public int fontSize;
    }

    /// <summary>Immediate-mode drawing: each call is recorded for the frame.</summary>
    public static class GUI
    {
        public static void DrawTexture(Rect position, Texture image)
        {
            Engine.drawing.Add("DrawTexture " + position + " " + (image == null ? "null" : image.name));
        }

        /// <summary>
        /// The style argument is ignored, where Unity lays out and colours the text by it.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style)
        {
            Engine.drawing.Add("Label " + position + " " + text);
        }

        public static void Box(Rect position, string text, GUIStyle style)
        {
            Engine.drawing.Add("Box " + position + " " + text);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    /// <summary>
    /// Yielding one resumes the coroutine on the next frame, as any other value does in
    /// Coroutine.Advance, where Unity waits until the load is done; the load itself runs at the end
    /// of the frame that asked for it.
    /// </summary>
    public class AsyncOperation : YieldInstruction { }
}
