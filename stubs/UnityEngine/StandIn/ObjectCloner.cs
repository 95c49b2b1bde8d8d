// Stand-in for the Unity engine's object copying behind Object.Instantiate (no Unity counterpart
// as an API): copies a GameObject tree with its components; references to objects inside the tree
// point at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.StandIn
{
    internal static class ObjectCloner
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>Copies the tree, places it, and wakes it if it is active.</summary>
        internal static GameObject CloneTree(GameObject source, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CopyObjects(source, map);
            clone.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map, Engine.IsEngineType(pair.Key.GetType()));
                }
            }
            Transform t = clone.transformComponent;
            t.Attach(parent);
            if (position.HasValue)
            {
                t.position = position.Value;
                t.rotation = rotation.Value;
            }
            else if (worldSpace)
            {
                t.position = source.transformComponent.position;
                t.rotation = source.transformComponent.rotation;
            }
            Engine.ActiveChanged(clone, false);
            return clone;
        }

        private static GameObject CopyObjects(GameObject source, Dictionary<Object, Object> map)
        {
            Transform st = source.transformComponent;
            GameObject go = new GameObject(source.name, st is RectTransform, true);
            go.tag = source.tag;
            go.layer = source.layer;
            go.activeSelfValue = source.activeSelfValue;
            go.unwritten = source.unwritten;
            Transform t = go.transformComponent;
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            if (st is RectTransform sr)
            {
                RectTransform r = (RectTransform)t;
                r.sizeDelta = sr.sizeDelta;
                r.pivot = sr.pivot;
            }
            map[source] = go;
            map[st] = t;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed)
                {
                    continue;
                }
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObjectValue = go;
                copy.isContent = c.isContent;
                copy.fillDepth = c.fillDepth;
                copy.noneFields = c.noneFields;
                if (c is Behaviour b)
                {
                    ((Behaviour)copy).enabledValue = b.enabledValue;
                }
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in st.children)
            {
                CopyObjects(child.gameObjectValue, map).transformComponent.Attach(t);
            }
            go.isAsset = false;
            return go;
        }

        /// <summary>Whether the engine would keep the field in a copy: for the game's scripts the
        /// public or [SerializeField] fields of serializable kinds; for engine types every field
        /// but readonly ones, delegates and events (a copy starts with no listeners).</summary>
        internal static bool IsSerialized(FieldInfo f, bool engineType)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType) || IsEvent(f.FieldType))
            {
                return false;
            }
            if (engineType)
            {
                return true;
            }
            // Multidimensional arrays (byte[,]) are not kept: the copy has the field's initial value.
            if ((!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) || (f.FieldType.IsArray && f.FieldType.GetArrayRank() != 1))
            {
                return false;
            }
            Type t = f.FieldType.IsArray ? f.FieldType.GetElementType()
                : f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>) ? f.FieldType.GetGenericArguments()[0]
                : f.FieldType;
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || (t.IsSerializable && !t.IsInterface && !t.IsGenericType) || t.Namespace == "UnityEngine";
        }

        private static bool IsEvent(Type type)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                if (t.Namespace == "UnityEngine.Events")
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>Copies the kept fields of source into copy, from its type down to Behaviour;
        /// object references inside the copied tree are pointed at the copies.</summary>
        internal static void CopyFields(object source, object copy, Dictionary<Object, Object> map, bool engineType)
        {
            for (Type t = source.GetType(); t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Members))
                {
                    if (IsSerialized(f, engineType || Engine.IsEngineType(t)))
                    {
                        f.SetValue(copy, CopyValue(f.GetValue(source), map));
                    }
                    else if (f.GetValue(source) is Events.UnityEventBase sourceEvent && f.GetValue(copy) is Events.UnityEventBase copyEvent)
                    {
                        // An event's runtime listeners stay behind; its persistent ones are copied.
                        copyEvent.CopyPersistentListeners(sourceEvent, o => (Object)CopyValue(o, map));
                    }
                }
            }
        }

        /// <summary>
        /// Values that are not engine objects are kept by reference, so a [Serializable] class
        /// value held in a field, or as an element of a copied array or List, is the same instance
        /// in the source and the copy. Unity's Instantiate instead gives the copy its own separate
        /// instances of such values.
        /// </summary>
        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                Object mapped;
                return map != null && map.TryGetValue(o, out mapped) ? mapped : o;
            }
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    if (copy.GetValue(i) is Object)
                    {
                        copy.SetValue(CopyValue(copy.GetValue(i), map), i);
                    }
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(CopyValue(item, map));
                }
                return copy;
            }
            return value;
        }
    }
}
