// Stands in for the Unity engine: the host's side of it. The example's scenes call these to reset
// the world, mark prefabs, register assets, step frames in Unity's order and give input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static GameObject pressed;
        internal static Vector2? guiClick;
        internal static int frame;
        /// <summary>Every Debug message, in order.</summary>
        public static List<string> log = new List<string>();

        /// <summary>Empties the world, as loading a new scene in a fresh run would.</summary>
        public static void Reset()
        {
            foreach (GameObject o in objects)
            {
                o.destroyed = true;
                foreach (Component c in o.components) c.destroyed = true;
            }
            objects.Clear(); destroyQueue.Clear(); resources.Clear(); coroutines.Clear(); log.Clear();
            pressed = null; guiClick = null; frame = 0;
            Time.time = Time.deltaTime = 0;
            Shader.Reset();
            Application.Reset();
            Input.mousePosition = Vector3.zero;
            Screen.width = 1920; Screen.height = 1080;
        }

        /// <summary>A new prefab root: it and everything under it are assets and take no part in the frame.</summary>
        public static GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name);
            go.asset = true;
            return go;
        }

        /// <summary>Makes an asset loadable by Resources.Load(path).</summary>
        public static void AddResource(string path, Object asset) { resources[path] = asset; }

        internal static IEnumerable<GameObject> LiveObjects() { return objects.Where(o => o.live && o.activeInHierarchy).ToList(); }

        static IEnumerable<MonoBehaviour> LiveBehaviours()
        {
            return LiveObjects().SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(m => !m.destroyed && m.enabled).ToList();
        }

        /// <summary>One frame of delta seconds: Start, Update, coroutines, OnGUI, end of frame, then destroys.</summary>
        public static void Step(float delta = 1f / 60f)
        {
            // Only Start, Update, coroutines and OnGUI run here. FixedUpdate and LateUpdate are
            // never sent, unlike in Unity.
            frame++;
            Time.deltaTime = delta;
            Time.time += delta;
            List<MonoBehaviour> toStart;
            while ((toStart = LiveBehaviours().Where(m => !m.started).ToList()).Count > 0)
                foreach (MonoBehaviour mb in toStart) { mb.started = true; Send(mb, "Start"); }
            foreach (MonoBehaviour mb in LiveBehaviours())
                if (mb.started && Alive(mb) && mb.enabled) Send(mb, "Update");
            // A yield of any other value, such as 0, matches none of these cases and never
            // resumes. Unity waits one frame for such a value, as it does for null.
            Resume(c => c.wait == null && c.frame < frame || c.wait is WaitForSeconds && Time.time >= c.resumeAt || c.wait is WWW w && w.isDone);
            foreach (MonoBehaviour mb in LiveBehaviours()) Send(mb, "OnGUI");
            guiClick = null;
            Resume(c => c.wait is WaitForEndOfFrame);
            DoDestroys();
        }

        /// <summary>Steps frames of delta seconds until seconds have passed.</summary>
        public static void Run(float seconds, float delta = 1f / 60f)
        {
            for (float t = 0; t < seconds - delta / 2; t += delta) Step(delta);
        }

        static bool Alive(MonoBehaviour mb) { return !mb.destroyed && mb.gameObject.live && mb.gameObject.activeInHierarchy; }

        static void Resume(Func<Coroutine, bool> ready)
        {
            foreach (Coroutine c in coroutines.Where(c => !c.done && ready(c)).ToList())
                if (!c.done) Advance(c);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name = null)
        {
            Coroutine c = new Coroutine { owner = owner, name = name };
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutine(MonoBehaviour owner, string name)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == owner && c.name == name).ToList()) { c.done = true; coroutines.Remove(c); }
        }

        static void Advance(Coroutine c)
        {
            while (true)
            {
                if (!Alive(c.owner)) { c.done = true; coroutines.Remove(c); return; }
                IEnumerator top = c.stack.Peek();
                if (!top.MoveNext())
                {
                    c.stack.Pop();
                    if (c.stack.Count > 0) continue;
                    c.done = true;
                    coroutines.Remove(c);
                    // The coroutine that waited on this one goes on at once, as in Unity.
                    if (c.waiter != null && !c.waiter.done) Advance(c.waiter);
                    return;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                if (y is Coroutine inner)
                {
                    if (inner.done) continue;
                    inner.waiter = c;
                }
                if (y is WaitForSeconds ws) c.resumeAt = Time.time + ws.seconds;
                c.wait = y;
                c.frame = frame;
                return;
            }
        }

        internal static void Enable(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
            if (mb.enabled && !mb.destroyed) Send(mb, "OnEnable");
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            if (!go.live || was == go.activeInHierarchy) return;
            if (!was)
            {
                foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>()) Enable(mb);
            }
            else
            {
                // No OnDisable is sent on deactivation, whereas Unity calls it on each enabled
                // behaviour.
                foreach (Coroutine c in coroutines.Where(c => !Alive(c.owner)).ToList()) { c.done = true; coroutines.Remove(c); }
            }
        }

        static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Calls a message by name, private ones included; an IEnumerator one runs as a coroutine.</summary>
        internal static void Send(MonoBehaviour mb, string message)
        {
            if (!messages.TryGetValue((mb.GetType(), message), out MethodInfo m))
            {
                for (Type t = mb.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[(mb.GetType(), message)] = m;
            }
            if (m == null) return;
            try
            {
                if (m.Invoke(mb, null) is IEnumerator routine) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                // A script's exception leaves Step and skips the rest of the frame. Unity logs it
                // and goes on with the other scripts.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        static void SendToObject(GameObject go, string message)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                if (Alive(mb) && mb.enabled) Send(mb, message);
        }

        static void DoDestroys()
        {
            List<Object> queue = destroyQueue.ToList();
            destroyQueue.Clear();
            foreach (Object o in queue)
            {
                // Destroyed behaviours get no OnDisable or OnDestroy, which Unity sends.
                if (o is GameObject go) DestroyTree(go);
                else if (o is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
                else o.destroyed = true;
            }
        }

        static void DestroyTree(GameObject go)
        {
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            foreach (GameObject o in go.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToList())
            {
                o.destroyed = true;
                foreach (Component c in o.components) c.destroyed = true;
                objects.Remove(o);
            }
            coroutines.RemoveAll(c => c.owner.destroyed);
        }

        // ---- Instantiate: copies a GameObject tree with its components and their serialized fields,
        // pointing references inside the tree at the copies.

        internal static Object Instantiate(Object original)
        {
            if (original is Material mat) return new Material(mat);
            // Any Object other than a Material or GameObject fails this cast. Unity clones any
            // Object, and a component is cloned along with its whole GameObject.
            GameObject src = (GameObject)original;
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject root = CloneTree(src, null, map);
            foreach (KeyValuePair<object, object> pair in map.ToList())
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
            root.name = src.name + "(Clone)";
            if (root.activeInHierarchy) ActiveChanged(root, false);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            go.SetActiveQuietly(src.activeSelf);
            map[src] = go;
            map[src.transform] = go.transform;
            if (parent != null) go.transform.SetParent(parent, false);
            foreach (Component c in src.components)
                if (!(c is Transform)) map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
            foreach (Transform child in src.transform.children) CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Engine).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                    f.SetValue(dst, Map(f.GetValue(src), map));
                }
            }
        }

        static object Map(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (v is Object o) return map.TryGetValue(o, out object copy) ? copy : o;
            if (v is Array a)
            {
                Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(Map(a.GetValue(i), map), i);
                return na;
            }
            if (v is IList list && v.GetType().IsGenericType)
            {
                IList nl = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in list) nl.Add(Map(e, map));
                return nl;
            }
            // Any class is copied field by field, whether or not it is marked [Serializable].
            // Unity copies only marked classes.
            object n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(v.GetType());
            CopyFields(v, n, map);
            return n;
        }

        // ---- Input

        /// <summary>The mouse goes down on go: OnMouseDown, if it has an enabled collider.</summary>
        public static void Press(GameObject go)
        {
            // The object is given directly, with no raycast from Input.mousePosition through a
            // camera as Unity does. It only needs to be active and have an enabled collider.
            pressed = HasCollider(go) ? go : null;
            if (pressed != null) SendToObject(go, "OnMouseDown");
        }

        /// <summary>The pressed mouse moves to screen point to: OnMouseDrag on the pressed object.</summary>
        public static void Drag(Vector3 to)
        {
            Input.mousePosition = to;
            // OnMouseDrag is sent once per call, whereas Unity sends it every frame while the
            // button is held.
            if (pressed != null) SendToObject(pressed, "OnMouseDrag");
        }

        /// <summary>The mouse comes up over the pressed object: OnMouseUp, and OnMouseUpAsButton.</summary>
        public static void Release()
        {
            GameObject go = pressed;
            pressed = null;
            if (go == null || !go.live) return;
            SendToObject(go, "OnMouseUp");
            // The mouse position is not checked, whereas Unity sends OnMouseUpAsButton only when
            // the mouse is released over the same collider.
            if (HasCollider(go)) SendToObject(go, "OnMouseUpAsButton");
        }

        /// <summary>Press and release on go.</summary>
        public static void Click(GameObject go) { Press(go); Release(); }

        /// <summary>A click at a GUI point (from the top left), which GUI.Button sees in the next OnGUI.</summary>
        public static void ClickGUI(Vector2 point) { guiClick = point; }

        static bool HasCollider(GameObject go)
        {
            return go.live && go.activeInHierarchy && go.components.Any(c => c is Collider col && col.enabled || c is Collider2D c2 && c2.enabled);
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string name;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int frame;
        internal float resumeAt;
        internal bool done;
        internal Coroutine waiter;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
}
