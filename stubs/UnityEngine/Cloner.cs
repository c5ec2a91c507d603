// Part of the stand-in for Unity's Object.Instantiate: clones a GameObject subtree, copying the
// serialized fields of each component and pointing references inside the subtree at the clones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        private static readonly Dictionary<Type, List<FieldInfo>> sFields = new Dictionary<Type, List<FieldInfo>>();

        internal static Object Instantiate(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<Component> sources = new List<Component>();
            GameObject clone = CloneTree(source, null, map, sources);
            clone.name = source.name + "(Clone)";
            foreach (Component c in sources)
            {
                object target = map[c];
                foreach (FieldInfo f in SerializedFields(c.GetType()))
                {
                    f.SetValue(target, Copy(f.GetValue(c), map));
                }
            }
            Lifecycle.Refresh(clone);
            return map[original];
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component> sources)
        {
            GameObject clone = new GameObject(source.name);
            clone.mActiveSelf = source.mActiveSelf;
            clone.layer = source.layer;
            Transform st = source.transform;
            Transform ct = clone.transform;
            if (parent != null)
            {
                ct.SetParent(parent, false);
            }
            ct.localPosition = st.localPosition;
            ct.localRotation = st.localRotation;
            ct.localScale = st.localScale;
            map[source] = clone;
            map[st] = ct;
            foreach (Component c in source.mComponents)
            {
                if (!(c is Transform) && !c.mDestroyed)
                {
                    map[c] = clone.CreateComponent(c.GetType());
                    sources.Add(c);
                }
            }
            foreach (Transform child in st.mChildren)
            {
                if (!child.mDestroyed)
                {
                    CloneTree(child.gameObject, ct, map, sources);
                }
            }
            return clone;
        }

        private static object Copy(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object mapped) ? mapped : o;
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(Copy(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(Copy(item, map));
                }
                return copy;
            }
            // Other reference values, such as instances of [Serializable] classes, are shared with
            // the original here, whereas Unity's Instantiate gives the clone its own copies.
            return value;
        }

        /// <summary>Fields Unity would serialize: public or [SerializeField], instance, writable, not delegates.</summary>
        private static List<FieldInfo> SerializedFields(Type type)
        {
            if (sFields.TryGetValue(type, out List<FieldInfo> fields))
            {
                return fields;
            }
            fields = new List<FieldInfo>();
            const BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(flags))
                {
                    Type ft = f.FieldType;
                    bool serialized = (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsDefined(typeof(NonSerializedAttribute), false);
                    bool supported = !typeof(Delegate).IsAssignableFrom(ft) && !ft.IsInterface
                        && (!ft.IsGenericType || ft.GetGenericTypeDefinition() == typeof(List<>));
                    if (serialized && supported && !f.IsInitOnly && !f.IsLiteral)
                    {
                        fields.Add(f);
                    }
                }
            }
            sFields[type] = fields;
            return fields;
        }
    }
}
