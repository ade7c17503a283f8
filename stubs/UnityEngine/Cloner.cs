// Stand-in of the Unity engine (not Unity): Instantiate's deep copy of an object tree.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent)
        {
            if (ReferenceEquals(original, null)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject ?? (original as Component)?.gameObject;
            // Anything that is neither a GameObject nor a Component becomes a new instance of its
            // type with only the name set, whereas Unity also copies the object's serialized
            // fields.
            if (go == null) return CloneAsset(original);
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(go, map);
            copy.name = go.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component src && pair.Value is Component dst) CopyFields(src, dst, map);
            copy.transform.parentValue = null;
            if (parent != null) { copy.transform.parentValue = parent; parent.children.Add(copy.transform); }
            EngineLoop.Adopt(copy);
            return map[original];
        }

        static Object CloneAsset(Object original)
        {
            Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
            copy.name = original.name + "(Clone)";
            return copy;
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject dst = new GameObject(src.name, true);
            dst.activeSelfValue = src.activeSelfValue;
            dst.tag = src.tag;
            dst.layer = src.layer;
            map[src] = dst;
            map[src.transform] = dst.transform;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObjectValue = dst;
                dst.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject cc = CopyTree(child.gameObject, map);
                cc.transform.parentValue = dst.transform;
                dst.transform.children.Add(cc.transform);
            }
            return dst;
        }

        static bool IsEngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsNotSerialized || f.IsLiteral) return false;
            if (IsEngineType(f.DeclaringType)) return true;
            return f.IsPublic || f.GetCustomAttribute<SerializeField>() != null;
        }

        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            if (src is Behaviour sb) ((Behaviour)dst).enabledValue = sb.enabledValue;
            foreach (FieldInfo f in Fields(src.GetType()))
            {
                if (!IsSerialized(f)) continue;
                f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
            }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) { Object m; return map.TryGetValue(o, out m) ? m : o; }
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || depth > 8) return v;
            // Events come back empty, so listeners set on the source are lost, whereas Unity
            // copies an event's persistent listeners.
            if (v is Events.UnityEventBase) return Activator.CreateInstance(t);
            if (v is Array a)
            {
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return n;
            }
            if (v is IList list && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList n = (IList)Activator.CreateInstance(t);
                foreach (object e in list) n.Add(CopyValue(e, map, depth + 1));
                return n;
            }
            // Objects of classes without Serializable, and delegates, are shared with the source
            // here, whereas Unity does not copy such fields into the clone.
            if (t.IsValueType || t.GetCustomAttribute<SerializableAttribute>() == null || v is Delegate) return v;
            object copy = Activator.CreateInstance(t, true);
            foreach (FieldInfo f in Fields(t)) if (!f.IsStatic && !f.IsNotSerialized) f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
            return copy;
        }
    }
}
