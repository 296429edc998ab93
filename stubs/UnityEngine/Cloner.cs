// Stand-in for Unity's Object.Instantiate: clones a GameObject tree with its components; lists and arrays
// become new containers, [Serializable] class values are copied and references into the cloned tree point
// at the clones. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static Object Instantiate(Object original)
        {
            if (!Object.Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject go) return CloneTree(go, out _);
            if (original is Component c)
            {
                CloneTree(c.gameObject, out Dictionary<object, object> map);
                return (Object)map[c];
            }
            // Other objects are copied field by field and keep their original name in this stub,
            // while Unity's Instantiate appends (Clone) to the copy's name.
            return (Object)memberwiseClone.Invoke(original, null);
        }

        static GameObject CloneTree(GameObject source, out Dictionary<object, object> map)
        {
            map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<Component> clones = new List<Component>();
            GameObject root = Copy(source, null, map, clones);
            root.name = source.name + "(Clone)";
            foreach (Component c in clones) FixFields(c, c.GetType(), map);
            root.transform.SetParentRaw(null);
            Engine.AddToScene(root);
            return root;
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<object, object> map, List<Component> clones)
        {
            GameObject go = new GameObject(source.name, false) { layer = source.layer, tag = source.tag };
            go.activeSelfFlag = source.activeSelfFlag;
            go.isAsset = true;
            if (source.transform is RectTransform) go.EnsureRectTransform();
            go.transform.CopyFrom(Detached(source.transform));
            map[source] = go;
            map[source.transform] = go.transform;
            if (parent != null) go.transform.SetParentRaw(parent);
            foreach (Component c in source.components)
            {
                if (c is Transform || !Object.Alive(c)) continue;
                // The memberwise copy carries every field in this stub, including private
                // unserialized ones and shared Dictionary instances. Unity copies only serialized
                // data and leaves other fields at their initial values.
                Component copy = (Component)memberwiseClone.Invoke(c, null);
                copy.owner = go;
                if (copy is MonoBehaviour mb) mb.ResetEngineState();
                go.components.Add(copy);
                map[c] = copy;
                clones.Add(copy);
            }
            foreach (Transform child in source.transform.children) Copy(child.gameObject, go.transform, map, clones);
            return go;
        }

        static Transform Detached(Transform t)
        {
            Transform copy = t is RectTransform r ? new RectTransform { sizeDelta = r.sizeDelta } : new Transform();
            copy.localPosition = t.localPosition; copy.localRotation = t.localRotation; copy.localScale = t.localScale;
            return copy;
        }

        static void FixFields(object target, Type type, Dictionary<object, object> map)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly && f.FieldType.IsValueType) continue;
                    object value = f.GetValue(target);
                    object copy = Remap(value, map);
                    if (!ReferenceEquals(copy, value)) f.SetValue(target, copy);
                }
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value is Delegate) return value;
            if (map.TryGetValue(value, out object mapped)) return mapped;
            Type type = value.GetType();
            if (value is Object) return value;
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                map[value] = copy;
                if (!type.GetElementType().IsPrimitive)
                    for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(type);
                map[value] = copy;
                foreach (object item in (IList)value) copy.Add(Remap(item, map));
                return copy;
            }
            if (type.IsClass && type.IsSerializable && !(type.Namespace ?? "").StartsWith("System"))
            {
                object copy = memberwiseClone.Invoke(value, null);
                map[value] = copy;
                FixFields(copy, type, map);
                return copy;
            }
            return value;
        }
    }
}
