// Stand-in for Unity 4's player loop and MonoBehaviour: the small loop that plays Unity's part for the game's scripts.
// A host (the example or a test) calls Player.Frame() for each frame and builds a level's objects when Player.LevelLoader
// is handed the level's name. Messages are found by name, as Unity does, on the most derived class that declares them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string method;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal float resumeAt;
        internal bool endOfFrame;
        internal Coroutine waitFor;
        internal bool done;
        internal int startedFrame;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Always 1, since LoadLevelAdditiveAsync here runs the loader before returning; Unity
        /// reports progress rising from 0 while the level loads.
        /// </summary>
        public float progress { get { return 1f; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Player.StartRoutine(this, routine, null); }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Player.FindMethod(GetType(), methodName);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
            return Player.StartRoutine(this, (IEnumerator)m.Invoke(this, args), methodName);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in Player.routines) if (c.owner == this && c.method == methodName) c.done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in Player.routines) if (c.owner == this) c.done = true;
        }

        public void Invoke(string methodName, float time) { Player.AddInvoke(this, methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate) { Player.AddInvoke(this, methodName, time, repeatRate); }

        public void CancelInvoke(string methodName) { Player.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
    }

    public static class Player
    {
        /// <summary>Seconds of game time one frame lasts (at timeScale 1).</summary>
        internal const float FrameTime = 0.05f;

        /// <summary>The host's part of Application.LoadLevel: builds the objects of the level whose name it is handed.</summary>
        public static Action<string> LevelLoader;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        internal static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        internal static readonly List<Exception> errors = new List<Exception>();
        internal static string pendingLevel;
        internal static int frameCount;
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        internal class InvokeEntry { internal MonoBehaviour owner; internal string method; internal float at, repeat; }

        /// <summary>Runs one frame: Start, FixedUpdate (one physics step a frame), Update, coroutines, Invoke, LateUpdate, OnGUI, end of frame, destroys, level load.</summary>
        public static void Frame()
        {
            frameCount++;
            Time.Advance(FrameTime);
            foreach (MonoBehaviour b in Running()) if (!b.started) { b.started = true; Call(b, "Start"); }
            foreach (MonoBehaviour b in Running()) if (b.started) Call(b, "FixedUpdate");
            foreach (MonoBehaviour b in Running()) if (b.started) Call(b, "Update");
            foreach (Coroutine c in routines.ToArray())
                if (!c.done && !c.endOfFrame && c.startedFrame < frameCount && Ready(c)) Step(c);
            foreach (InvokeEntry i in invokes.OrderBy(i => i.at).ToArray())
            {
                if (i.at > Time.time + 0.0001f || !invokes.Contains(i)) continue;
                if (i.repeat < 0f) invokes.Remove(i); else i.at += Math.Max(i.repeat, 0.0001f);
                if (i.owner && i.owner.gameObject.activeInHierarchy) CallNamed(i.owner, i.method);
            }
            foreach (MonoBehaviour b in Running()) if (b.started) Call(b, "LateUpdate");
            // OnGUI runs once a frame here, and this loop never changes Event.current; Unity calls
            // OnGUI several times a frame, for layout, for repaint and once per input event,
            // setting Event.current each time.
            foreach (MonoBehaviour b in Running()) if (b.started) Call(b, "OnGUI");
            foreach (Coroutine c in routines.ToArray())
                if (!c.done && c.endOfFrame) { c.endOfFrame = false; Step(c); }
            routines.RemoveAll(c => c.done);
            foreach (var d in doomed.ToArray())
                if (d.Value <= Time.time + 0.0001f) { doomed.Remove(d); DestroyNow(d.Key); }
            if (pendingLevel != null) LoadPending();
        }

        /// <summary>Runs frames for the given seconds of game time.</summary>
        internal static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameTime - 0.001);
            for (int i = 0; i < frames; i++) Frame();
        }

        /// <summary>Empties the scene and Unity's state, as a fresh start of the player.</summary>
        internal static void Reset()
        {
            foreach (GameObject g in objects.ToArray()) g.destroyed = true;
            objects.Clear(); behaviours.Clear(); routines.Clear(); invokes.Clear(); doomed.Clear(); errors.Clear();
            pendingLevel = null; frameCount = 0; LevelLoader = null;
            Application.levelName = "";
            Application.quit = false;
            Time.Reset(); PlayerPrefs.values.Clear(); Resources.prefabs.Clear(); Input.Reset();
        }

        static IEnumerable<MonoBehaviour> Running()
        {
            return behaviours.ToArray().Where(b => !b.destroyed && b.enabled && b.owner.activeInHierarchy);
        }

        internal static IEnumerable<GameObject> Live() { return objects.Where(g => !g.destroyed).ToArray(); }

        internal static void Register(GameObject g) { objects.Add(g); }

        internal static void Added(Component c)
        {
            if (c is MonoBehaviour b)
            {
                behaviours.Add(b);
                if (c.owner.activeInHierarchy) Wake(b);
            }
        }

        static void Wake(MonoBehaviour b)
        {
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            if (b.enabled && !b.destroyed) Call(b, "OnEnable");
        }

        internal static void ActivationChanged(GameObject g, bool nowActive)
        {
            foreach (GameObject o in g.transform.SelfAndDescendants())
                foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (o != g && !o.activeSelf) continue;
                    if (nowActive) Wake(b);
                    else
                    {
                        if (b.awoken && b.enabled) Call(b, "OnDisable");
                        foreach (Coroutine c in routines) if (c.owner == b) c.done = true;
                    }
                }
        }

        internal static void EnabledChanged(Behaviour b, bool value)
        {
            if (b is MonoBehaviour m)
            {
                if (value) Wake(m);
                else if (m.awoken) Call(m, "OnDisable");
            }
        }

        internal static void DestroyLater(Object obj, float t) { doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject g)
            {
                foreach (GameObject o in g.transform.SelfAndDescendants().Reverse())
                {
                    foreach (Component c in o.components.ToArray()) DestroyComponent(c, o.activeInHierarchy);
                    o.destroyed = true;
                }
                if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
                objects.RemoveAll(o => o.destroyed);
            }
            else if (obj is Component c && !(c is Transform))
            {
                DestroyComponent(c, c.owner.activeInHierarchy);
                c.owner.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c, bool active)
        {
            if (c is MonoBehaviour b && b.awoken)
            {
                if (active && b.enabled) Call(b, "OnDisable");
                Call(b, "OnDestroy");
            }
            c.destroyed = true;
            behaviours.Remove(c as MonoBehaviour);
            routines.RemoveAll(r => r.owner == c);
            invokes.RemoveAll(i => i.owner == c);
        }

        static void LoadPending()
        {
            string level = pendingLevel;
            pendingLevel = null;
            foreach (GameObject g in objects.ToArray())
                if (!g.destroyed && g.transform.parent == null && !g.keepOnLoad) DestroyNow(g);
            Application.levelName = level;
            if (LevelLoader != null) LevelLoader(level);
        }

        internal static void LoadLevel(string name, bool additive)
        {
            if (additive) { if (LevelLoader != null) LevelLoader(name); }
            else pendingLevel = name;
        }

        // ---- messages ----
        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + "::" + name;
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name).OrderBy(m => m.GetParameters().Length).FirstOrDefault();
                if (found != null) break;
            }
            methods[key] = found;
            return found;
        }

        static void Call(MonoBehaviour b, string message)
        {
            if (b.destroyed) return;
            MethodInfo m = FindMethod(b.GetType(), message);
            if (m == null || m.GetParameters().Length != 0) return;
            object result = Guard(() => m.Invoke(b, null));
            // Any message that returns an IEnumerator, Update included, is started as a coroutine
            // here; Unity allows that for Start but not for Update, LateUpdate or FixedUpdate.
            if (result is IEnumerator routine) StartRoutine(b, routine, null);
        }

        internal static void CallNamed(MonoBehaviour b, string method)
        {
            MethodInfo m = FindMethod(b.GetType(), method);
            if (m == null) { Debug.LogError("Trying to Invoke method: " + b.GetType().Name + "." + method + " couldn't be called."); return; }
            Guard(() => m.Invoke(b, null));
        }

        internal static object Guard(Func<object> action)
        {
            try { return action(); }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                errors.Add(inner);
                Debug.LogError(inner.ToString());
                return null;
            }
        }

        // ---- coroutines and Invoke ----
        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            var c = new Coroutine { owner = owner, method = method, startedFrame = frameCount };
            if (routine == null) { c.done = true; return c; }
            c.stack.Push(routine);
            routines.Add(c);
            Step(c);
            return c;
        }

        static bool Ready(Coroutine c)
        {
            if (c.waitFor != null && !c.waitFor.done) return false;
            return c.resumeAt <= Time.time + 0.0001f;
        }

        static void Step(Coroutine c)
        {
            c.waitFor = null;
            c.resumeAt = 0f;
            c.startedFrame = frameCount;
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                object moved = Guard(() => top.MoveNext() ? (object)true : null);
                if (c.done) return;
                if (moved == null)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) c.done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                if (y is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
                else if (y is WaitForEndOfFrame) c.endOfFrame = true;
                else if (y is Coroutine other) c.waitFor = other;
                return;
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new InvokeEntry { owner = owner, method = method, at = Time.time + time, repeat = repeat });
        }

        // ---- Instantiate ----
        internal static Object Clone(Object original)
        {
            if (!(original is GameObject) && !(original is Component))
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                foreach (FieldInfo f in Serializer.Fields(original.GetType())) f.SetValue(copy, f.GetValue(original));
                copy.isAsset = false; copy.destroyed = false;
                return copy;
            }
            GameObject source = original is Component oc ? oc.gameObject : (GameObject)original;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = CloneTree(source, null, map);
            foreach (var pair in map.ToArray())
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, map);
            root.name = source.name + "(Clone)";
            foreach (GameObject g in root.transform.SelfAndDescendants())
                foreach (Component c in g.components) Added(c);
            return original is Component ? (Object)map[original] : root;
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            var g = new GameObject(source.name) { activeSelf = source.activeSelf, tag = source.tag };
            map[source] = g;
            map[source.transform] = g.transform;
            g.transform.localPosition = source.transform.localPosition;
            g.transform.localScale = source.transform.localScale;
            g.transform.localEulerAngles = source.transform.localEulerAngles;
            if (parent != null) { g.transform.parent = parent; g.transform.localPosition = source.transform.localPosition; }
            foreach (Component c in source.components.Skip(1))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.owner = g;
                if (c is Behaviour b) ((Behaviour)copy).SetEnabledQuietly(b.enabled);
                g.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, g.transform, map);
            return g;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            // Every instance field of the component's own classes is copied, private and
            // [NonSerialized] ones too, whereas Unity's Instantiate copies only serialized fields
            // and leaves the rest at their initial values.
            foreach (FieldInfo f in Serializer.Fields(from.GetType()))
            {
                if (f.DeclaringType == typeof(Component) || f.DeclaringType == typeof(Behaviour) || f.DeclaringType == typeof(MonoBehaviour)) continue;
                f.SetValue(to, Remap(f.GetValue(from), map));
            }
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
            if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
            {
                Array copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            // Arrays and lists of non-Object elements, and [Serializable] objects, are handed over
            // as the same instance, so the clone and the original share them; Unity gives the
            // clone its own copies.
            return value;
        }
    }
}
