// Part of the stand-in for Unity's prefabs: builds a template GameObject hierarchy (outside the
// scene, no lifecycle) from the JSON prefab format of DESIGN section 5.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    internal static class PrefabLoader
    {
        private static readonly Dictionary<string, Type> sTypes = new Dictionary<string, Type>();

        internal static GameObject Load(string json)
        {
            JsonElement rootJson = JsonDocument.Parse(json).RootElement;
            List<(Component, JsonElement)> values = new List<(Component, JsonElement)>();
            GameObject root = Build(rootJson, null, values);
            foreach ((Component component, JsonElement element) in values)
            {
                foreach (JsonProperty p in element.EnumerateObject())
                {
                    if (p.Name != "type")
                    {
                        SetMember(component, p.Name, p.Value, root);
                    }
                }
            }
            return root;
        }

        private static GameObject Build(JsonElement e, Transform parent, List<(Component, JsonElement)> values)
        {
            GameObject go = new GameObject(e.TryGetProperty("name", out JsonElement n) ? n.GetString() : "GameObject", true);
            if (parent != null)
            {
                go.transform.SetParent(parent, false);
            }
            if (e.TryGetProperty("active", out JsonElement active))
            {
                go.mActiveSelf = active.GetBoolean();
            }
            if (e.TryGetProperty("position", out JsonElement pos))
            {
                go.transform.localPosition = (Vector3)Convert(pos, typeof(Vector3), null);
            }
            if (e.TryGetProperty("scale", out JsonElement scale))
            {
                go.transform.localScale = (Vector3)Convert(scale, typeof(Vector3), null);
            }
            if (e.TryGetProperty("components", out JsonElement components))
            {
                foreach (JsonElement c in components.EnumerateArray())
                {
                    string typeName = c.GetProperty("type").GetString();
                    // A component type that no loaded assembly has stops the whole load with an
                    // exception in this stub, whereas Unity still loads the prefab and leaves that
                    // script reference missing.
                    Type type = FindType(typeName) ?? throw new InvalidOperationException("Prefab component type not found: " + typeName);
                    values.Add((go.CreateComponent(type), c));
                }
            }
            if (e.TryGetProperty("children", out JsonElement children))
            {
                foreach (JsonElement c in children.EnumerateArray())
                {
                    Build(c, go.transform, values);
                }
            }
            return go;
        }

        private static Type FindType(string name)
        {
            if (sTypes.TryGetValue(name, out Type found))
            {
                return found;
            }
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                found = a.GetType(name);
                if (found == null)
                {
                    foreach (Type t in TypesOf(a))
                    {
                        if (t.Name == name && typeof(Component).IsAssignableFrom(t))
                        {
                            found = t;
                            break;
                        }
                    }
                }
                if (found != null)
                {
                    break;
                }
            }
            sTypes[name] = found;
            return found;
        }

        private static Type[] TypesOf(Assembly a)
        {
            try
            {
                return a.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return Array.FindAll(e.Types, t => t != null);
            }
        }

        /// <summary>
        /// Any instance field can be set here, including private ones without SerializeField, and a
        /// writable property is used when no field has the name; Unity's serializer sets only
        /// public or SerializeField fields and never properties.
        /// </summary>
        private static void SetMember(Component target, string name, JsonElement value, GameObject root)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, flags | BindingFlags.DeclaredOnly);
                if (f != null)
                {
                    f.SetValue(target, Convert(value, f.FieldType, root));
                    return;
                }
            }
            PropertyInfo p = target.GetType().GetProperty(name, flags);
            if (p == null || !p.CanWrite)
            {
                throw new InvalidOperationException("Prefab member not found: " + target.GetType().Name + "." + name);
            }
            p.SetValue(target, Convert(value, p.PropertyType, root));
        }

        private static object Convert(JsonElement v, Type type, GameObject root)
        {
            if (type == typeof(string))
            {
                return v.GetString();
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, v.GetString());
            }
            if (type.IsPrimitive)
            {
                return v.ValueKind == JsonValueKind.Number ? System.Convert.ChangeType(v.GetDouble(), type) : v.GetBoolean();
            }
            if (type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Color))
            {
                float[] n = new float[4];
                int count = 0;
                foreach (JsonElement x in v.EnumerateArray())
                {
                    n[count++] = x.GetSingle();
                }
                if (type == typeof(Vector2))
                {
                    return new Vector2(n[0], n[1]);
                }
                if (type == typeof(Vector3))
                {
                    return new Vector3(n[0], n[1], n[2]);
                }
                return new Color(n[0], n[1], n[2], count > 3 ? n[3] : 1f);
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (JsonElement x in v.EnumerateArray())
                {
                    list.Add(Convert(x, type.GetGenericArguments()[0], root));
                }
                return list;
            }
            if (!typeof(Object).IsAssignableFrom(type))
            {
                throw new InvalidOperationException("Prefab value of an unsupported type: " + type);
            }
            string path = v.GetString();
            if (!path.StartsWith("@"))
            {
                return Resources.Load(path, type);
            }
            Transform t = path.Length == 1 ? root.transform : root.transform.Find(path.Substring(1));
            if (t == null)
            {
                throw new InvalidOperationException("Prefab path not found: " + path);
            }
            return type == typeof(GameObject) ? t.gameObject : t.gameObject.GetComponent(type);
        }
    }
}
