using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using SimpleJson;

namespace SyreVik.Util
{
    /// <summary>
    /// Fills objects from parsed JSON: a JSON object's keys set the public fields of the same
    /// names, with numbers, strings, nested objects and lists converted.
    /// </summary>
    public class JsonSerializer
    {
        /// <summary>
        /// The shared serializer.
        /// </summary>
        public static JsonSerializer s_JsonSerializer = new JsonSerializer();

        /// <summary>
        /// A new T filled from inJson (left as made when inJson is null).
        /// </summary>
        public T Deserialize<T>(JsonObject inJson) where T : new()
        {
            return (T)ConvertValue(inJson ?? new JsonObject(), typeof(T));
        }

        /// <summary>
        /// inValue (a JsonObject, a JsonArray for a List field, a plain value or null) as inType.
        /// </summary>
        private object ConvertValue(object inValue, Type inType)
        {
            if (inValue == null)
            {
                return inType.IsValueType ? Activator.CreateInstance(inType) : null;
            }
            JsonObject jsonObject = inValue as JsonObject;
            if (jsonObject != null)
            {
                object result = Activator.CreateInstance(inType);
                foreach (FieldInfo field in inType.GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    object value;
                    if (jsonObject.TryGetValue(field.Name, out value))
                    {
                        field.SetValue(result, ConvertValue(value, field.FieldType));
                    }
                }
                return result;
            }
            JsonArray jsonArray = inValue as JsonArray;
            if (jsonArray != null)
            {
                // A List<T> field: each element converted to T.
                IList list = (IList)Activator.CreateInstance(inType);
                Type elementType = inType.GetGenericArguments()[0];
                foreach (object element in jsonArray)
                {
                    list.Add(ConvertValue(element, elementType));
                }
                return list;
            }
            return Convert.ChangeType(inValue, inType, CultureInfo.InvariantCulture);
        }
    }
}
