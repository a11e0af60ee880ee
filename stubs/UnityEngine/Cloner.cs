// Stand-in for the game engine's Instantiate (not the engine itself): copies serialized fields and
// points references inside the copied hierarchy at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        public static T Clone<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original is Component c ? c.gameObject : original as GameObject;
            if (source == null) throw new ArgumentException("Cannot instantiate " + original);
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.ToList())
            {
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
                if (pair.Key is Behaviour behaviour) ((Behaviour)pair.Value).enabled = behaviour.enabled;
            }
            bool active = source.activeSelf;
            copy.transform.SetParent(parent, false);
            if (active) copy.SetActive(true);
            return (T)map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.SetActive(false);
            copy.tag = source.tag;
            map[source] = copy;
            Transform t = copy.transform;
            t.localPosition = source.transform.localPosition;
            t.localRotation = source.transform.localRotation;
            t.localScale = source.transform.localScale;
            // Of the RectTransform values, only sizeDelta is copied, not anchors or pivot, unlike
            // Unity's Instantiate, which copies them all.
            if (t is RectTransform rect) rect.sizeDelta = ((RectTransform)source.transform).sizeDelta;
            map[source.transform] = t;
            foreach (Component component in source.components.Where(x => !(x is Transform)))
            {
                map[component] = EngineLoop.CreateComponent(component.GetType(), copy);
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.SetParent(t, false);
                if (child.gameObject.activeSelf) childCopy.SetActive(true);
            }
            return copy;
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type type = from.GetType(); type != null && type != typeof(Behaviour); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!IsSerialized(field)) continue;
                    field.SetValue(to, Remap(field.GetValue(from), map));
                }
            }
        }

        public static void FillSerializedDefaults(Component component)
        {
            for (Type type = component.GetType(); type != null && type != typeof(Behaviour); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsInitOnly || field.GetValue(component) != null) continue;
                    if (!(field.IsPublic || field.GetCustomAttribute<SerializeField>() != null)) continue;
                    Type t = field.FieldType;
                    if (t == typeof(string)) field.SetValue(component, string.Empty);
                    else if (t.IsArray) field.SetValue(component, Array.CreateInstance(t.GetElementType(), 0));
                    else if ((t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) || IsEvent(t)) field.SetValue(component, Activator.CreateInstance(t));
                }
            }
        }

        private static bool IsEvent(Type t) => t.Namespace == "UnityEngine.Events" || t.BaseType?.Namespace == "UnityEngine.Events";

        private static bool IsSerialized(FieldInfo field)
        {
            if (field.IsInitOnly || typeof(Delegate).IsAssignableFrom(field.FieldType)) return false;
            // UnityEvent fields are skipped, so the copy keeps the empty event from
            // FillSerializedDefaults and loses the persistent listeners that Unity would copy.
            if (IsEvent(field.FieldType)) return false;
            return field.IsPublic || field.GetCustomAttribute<SerializeField>() != null;
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            // Arrays and serializable class values come back as they are, so the copy and the
            // original share them, unlike Unity, which gives the copy its own.
            return value;
        }
    }
}
