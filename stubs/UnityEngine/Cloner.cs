// Stand-in for the Unity engine's serializer: copies objects for Instantiate and fills the null
// serialized fields of a script added at run time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Transform Root(Object original)
        {
            return original is GameObject g ? g.transform : ((Component)original).transform;
        }

        /// <summary>The fields the serializer keeps: all of an engine type's own, and a script's
        /// public or [SerializeField] fields of a serializable type.</summary>
        static IEnumerable<FieldInfo> Kept(Type type)
        {
            for (Type t = type; t != typeof(Component) && t != typeof(MonoBehaviour) && t != typeof(Transform); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                    if (t.Assembly == typeof(Object).Assembly
                        || ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && Serializable(f.FieldType)))
                        yield return f;
        }

        static bool Serializable(Type t)
        {
            if (t.IsArray)
                return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return Serializable(t.GetGenericArguments()[0]);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || (t.IsValueType && t.Namespace == "UnityEngine") || t.IsDefined(typeof(SerializableAttribute), false);
        }

        internal static void FillSerialized(Component c)
        {
            if (c is MonoBehaviour)
                foreach (FieldInfo f in Kept(c.GetType()))
                    if (f.GetValue(c) == null && !typeof(Object).IsAssignableFrom(f.FieldType))
                    {
                        if (f.FieldType.IsArray)
                            f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                        else if (f.FieldType == typeof(string))
                            f.SetValue(c, "");
                        else
                            f.SetValue(c, Activator.CreateInstance(f.FieldType, true));
                    }
        }

        internal static Object Clone(Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            Transform source = Root(original);
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var added = new List<Component>();
            GameObject copy = CopyTree(source.gameObject, map, added);
            copy.name = source.gameObject.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in map)
                if (pair.Key is Component c && !(c is Transform))
                    foreach (FieldInfo f in Kept(c.GetType()))
                        f.SetValue(pair.Value, Copy(f.GetValue(c), map));
            copy.transform.parent = parent;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Host.Added(added);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map, List<Component> added)
        {
            GameObject copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPos = source.transform.localPos;
            copy.transform.localRot = source.transform.localRot;
            copy.transform.scale = source.transform.scale;
            foreach (Component c in source.components)
                if (!(c is Transform))
                {
                    Component made = (Component)Activator.CreateInstance(c.GetType(), true);
                    copy.Attach(made);
                    added.Add(made);
                    map[c] = made;
                }
            foreach (Transform child in source.transform.children.ToArray())
            {
                GameObject childCopy = CopyTree(child.gameObject, map, added);
                childCopy.transform.parentTransform = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }

        /// <summary>A reference inside the copied tree points to its copy; arrays, lists and
        /// [Serializable] classes are copied; anything else is kept.</summary>
        static object Copy(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType)
                return value;
            if (map.TryGetValue(value, out object mapped))
                return mapped;
            if (value is Object)
                return value;
            if (value is Array array)
            {
                Array made = (Array)array.Clone();
                for (int i = 0; i < made.Length; i++)
                    made.SetValue(Copy(array.GetValue(i), map), i);
                return made;
            }
            if (value is IList list)
            {
                IList made = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                    made.Add(Copy(item, map));
                return made;
            }
            if (!value.GetType().IsDefined(typeof(SerializableAttribute), false))
                return value;
            object copy = Activator.CreateInstance(value.GetType(), true);
            // Every field of a [Serializable] class is copied here, private and [NonSerialized]
            // ones too. Unity's serializer copies only the fields it serializes and leaves the
            // rest at their constructed values.
            for (Type t = value.GetType(); t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                    f.SetValue(copy, Copy(f.GetValue(value), map));
            return copy;
        }
    }
}
