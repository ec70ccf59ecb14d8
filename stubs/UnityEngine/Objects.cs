// Stand-in for Unity 4's object model (UnityEngine.Object, GameObject, Component, Transform, Behaviour):
// a plain scene graph of game objects and their components, kept by the player loop in Player.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objName = "";
        internal bool destroyed;
        internal bool isAsset; // a prefab or a loaded resource: not in the scene

        public string name
        {
            get { return this is Component c && c.owner != null ? c.owner.name : objName; }
            set { if (this is Component c && c.owner != null) c.owner.name = value; else objName = value; }
        }

        static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object x, Object y)
        {
            if (IsNull(x) || IsNull(y)) return IsNull(x) && IsNull(y);
            return ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) { return !(x == y); }
        public override bool Equals(object o) { return o is Object other ? this == other : (o == null && IsNull(this)); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static Object Instantiate(Object original)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            return Player.Clone(original);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Instantiate(original);
            Transform t = copy is GameObject g ? g.transform : copy is Component c ? c.transform : null;
            if (t != null) { t.position = position; t.rotation = rotation; }
            return copy;
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Player.DestroyLater(obj, t); }
        public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Player.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target is Component c ? c.gameObject : target as GameObject;
            if (g != null) g.transform.root.gameObject.keepOnLoad = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        internal bool keepOnLoad;
        internal string tag = "Untagged";

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            isAsset = !inScene;
            var t = new Transform();
            t.owner = this;
            components.Add(t);
            if (inScene) Player.Register(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }

        public bool activeInHierarchy
        {
            get { return !destroyed && !isAsset && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) Player.ActivationChanged(this, !was);
        }

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (components.All(x => !r.required.IsInstanceOfType(x))) AddComponent(r.required);
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.owner = this;
            Serializer.Fill(c);
            components.Add(c);
            if (!isAsset) Player.Added(c);
            return c;
        }

        public Component GetComponent(string type)
        {
            return components.FirstOrDefault(c => c.GetType().Name == type);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t) return t;
            return default(T);
        }

        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>()
        {
            foreach (GameObject g in transform.SelfAndDescendants())
                if (g.activeInHierarchy || isAsset)
                    foreach (Component c in g.components) if (c is T t) return t;
            return default(T);
        }

        // As in Unity, objects that are not active are left out.
        public T[] GetComponentsInChildren<T>()
        {
            return transform.SelfAndDescendants().Where(g => g.activeInHierarchy || isAsset).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        public static GameObject Find(string name)
        {
            string[] path = name.TrimStart('/').Split('/');
            foreach (GameObject g in Player.Live())
            {
                if (!g.activeInHierarchy || g.name != path[path.Length - 1]) continue;
                Transform t = g.transform;
                int i = path.Length - 2;
                while (i >= 0 && t.parent != null && t.parent.name == path[i]) { t = t.parent; i--; }
                if (i < 0 && (!name.StartsWith("/") || t.parent == null)) return g;
            }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // Any tag gives an array here, empty when nothing matches, whereas Unity throws an
            // exception for a tag that is not defined in the project's tag list.
            return Player.Live().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal void SetEnabledQuietly(bool value) { isEnabled = value; }
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (owner != null && owner.activeInHierarchy) Player.EnabledChanged(this, value);
            }
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        Vector3 localEuler;

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);

        // Unity reads the angles back within 0..360
        public Vector3 localEulerAngles
        {
            // Angles come back as they were set, only wrapped into 0..360, whereas Unity derives
            // them from the stored quaternion and so can return a different but equivalent triple.
            get { return localEuler; }
            set { localEuler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
        }

        static float Wrap(float angle) { angle %= 360f; return angle < 0f ? angle + 360f : angle; }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                // Only the world position is kept across a reparent; Unity's parent setter keeps
                // world rotation and scale as well, which here stay local.
                Vector3 world = position;
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                position = world;
            }
        }

        internal Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

        public Vector3 position
        {
            // World position is the parent's position plus the local offset, ignoring parent
            // rotation and scale, whereas Unity applies the parent's full transform.
            get { return parentTransform == null ? localPosition : Vector3.Add(parentTransform.position, localPosition); }
            set { localPosition = parentTransform == null ? value : Vector3.Add(value, Vector3.Scale(parentTransform.position, -1f)); }
        }

        public Vector3 eulerAngles
        {
            // World angles here are per-axis sums of local angles, and Rotate below adds to them
            // the same way; Unity composes rotations as quaternions, so results differ whenever
            // more than one axis turns.
            get { Vector3 e = parentTransform == null ? localEulerAngles : Vector3.Add(parentTransform.eulerAngles, localEulerAngles); return new Vector3(Wrap(e.x), Wrap(e.y), Wrap(e.z)); }
            set { localEulerAngles = parentTransform == null ? value : Vector3.Add(value, Vector3.Scale(parentTransform.eulerAngles, -1f)); }
        }

        public Quaternion rotation
        {
            get { return Quaternion.Euler(eulerAngles); }
            set { eulerAngles = value.euler; }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localEulerAngles = Vector3.Add(localEulerAngles, new Vector3(xAngle, yAngle, zAngle));
        }

        internal IEnumerable<GameObject> SelfAndDescendants()
        {
            yield return gameObject;
            foreach (Transform child in children.ToArray())
                foreach (GameObject g in child.SelfAndDescendants()) yield return g;
        }
    }

    // What Unity's serializer gives a fresh component: empty arrays and lists, "" strings, new [Serializable] objects.
    internal static class Serializer
    {
        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        internal static void Fill(object target, int depth = 0)
        {
            if (depth > 8) return;
            foreach (FieldInfo f in Fields(target.GetType()))
            {
                if (!f.IsPublic || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || f.GetValue(target) != null) continue;
                Type ft = f.FieldType;
                if (ft == typeof(string)) f.SetValue(target, "");
                else if (ft.IsArray) f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
                else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(ft));
                else if (ft.IsClass && !typeof(Object).IsAssignableFrom(ft) && ft.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(ft)
                         && ft.GetConstructor(Type.EmptyTypes) != null && !ft.IsAbstract)
                {
                    object value = Activator.CreateInstance(ft);
                    f.SetValue(target, value);
                    Fill(value, depth + 1);
                }
            }
        }
    }
}
