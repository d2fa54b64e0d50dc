// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform and
// MonoBehaviour, with the members that the game's scripts call. The host (Host.cs) runs them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        readonly int id = ++lastId;
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public int GetInstanceID() { return id; }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool aLive = a, bLive = b;
            return (!aLive && !bLive) || ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && !this; }
        public override int GetHashCode() { return id; }

        /// <summary>The first live, active component of the type in the loaded scenes.</summary>
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Host.Objects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (type.IsInstanceOfType(c))
                            return c;
            return null;
        }

        /// <summary>
        /// Unity keeps only a root object, or a component on one, and for a child only logs a
        /// warning; here any target marks its topmost ancestor as kept.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.kept = true;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            Transform t = Cloner.Root(original);
            return (T)Cloner.Clone(original, t.position, t.rotation, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Cloner.Clone(original, position, rotation, parent);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, prefab;
        bool active = true;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        /// <summary>A RectTransform among the types replaces the Transform, as for UI objects.</summary>
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            Attach(Array.IndexOf(types, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform());
            Host.objects.Add(this);
            foreach (Type type in types)
                if (type != typeof(RectTransform))
                    AddComponent(type);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { Transform p = transform.parent; return active && (p == null || p.gameObject.activeInHierarchy); }
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
        }

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy)
                Host.Activated(this, value);
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            Cloner.FillSerialized(c);
            Attach(c);
            Host.Added(new List<Component> { c });
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t)
                    return t;
            return default(T);
        }

        /// <summary>Looks in this object and then its active children, depth first.</summary>
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy)
                return default(T);
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
                if (found == null)
                    found = child.gameObject.GetComponentInChildren<T>();
            return found;
        }

        /// <summary>
        /// An undefined tag simply gives false here, unlike Unity, which logs an error for a tag
        /// not in its tag list.
        /// </summary>
        public bool CompareTag(string tag) { return this.tag == tag; }

        /// <summary>Calls the method of that name on every script of this active object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (activeInHierarchy)
                foreach (Component c in components.ToArray())
                    if (c is MonoBehaviour b)
                        Host.Call(b, methodName, value);
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }

        public bool CompareTag(string tag) { return go.CompareTag(tag); }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }

        /// <summary>Called when the object of an engine component turns active.</summary>
        internal virtual void Enabled() { }
    }

    public class Transform : Component
    {
        internal Vector3 localPos;
        internal Quaternion localRot = Quaternion.identity;
        internal Vector3 scale = Vector3.one;
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Vector3 localScale { get { return scale; } set { scale = value; } }
        public Vector3 position
        {
            get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
            set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
            set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }
        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        /// <summary>Setting the parent keeps the world position and rotation.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            // Unity's parent setter also keeps the world scale by changing localScale; here
            // localScale stays as it was, so a scaled new parent changes the object's world size.
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        internal Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 translation) { position += rotation * translation; }

        Vector3 TransformPoint(Vector3 p)
        {
            Vector3 inParent = localPos + localRot * Vector3.Scale(scale, p);
            return parentTransform == null ? inParent : parentTransform.TransformPoint(inParent);
        }

        Vector3 InverseTransformPoint(Vector3 world)
        {
            Vector3 p = Quaternion.Inverse(localRot) * ((parentTransform == null ? world : parentTransform.InverseTransformPoint(world)) - localPos);
            return new Vector3(p.x / scale.x, p.y / scale.y, p.z / scale.z);
        }
    }

    /// <summary>A UI object's transform; on the overlay canvas its position is in screen pixels.</summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            IEnumerator routine = (IEnumerator)Host.Call(this, methodName, value);
            return routine == null ? null : Host.Run(this, methodName, routine);
        }

        /// <summary>Stops every coroutine of this script that was started by that name.</summary>
        public void StopCoroutine(string methodName) { Host.Stop(this, methodName); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Host.timers.Add(new Host.Timer { owner = this, name = methodName, next = Time.time + time, rate = repeatRate });
        }

        public void CancelInvoke(string methodName)
        {
            Host.timers.RemoveAll(t => t.owner == this && t.name == methodName);
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal string name;
        internal IEnumerator routine;
        internal bool stopped;
        internal int frame;
        internal float until;
        internal AsyncOperation operation;
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        /// <summary>
        /// min and max are dropped here; Unity's attribute keeps them as fields that the inspector
        /// reads.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute { }
}
