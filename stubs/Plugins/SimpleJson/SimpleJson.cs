// Stand-in for the SimpleJson library (JsonObject, JsonArray, SimpleJson.SimpleJson): a working
// replacement that hands parsing and writing on to System.Text.Json.
using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace SimpleJson
{
    /// <summary>A JSON object: string keys, values of JsonObject, JsonArray, string, long, double, bool or null.</summary>
    public class JsonObject : Dictionary<string, object>
    {
    }

    /// <summary>A JSON array.</summary>
    public class JsonArray : List<object>
    {
    }

    public static class SimpleJson
    {
        private static readonly JsonSerializerOptions sOptions = new JsonSerializerOptions
        {
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        };

        /// <summary>Parses JSON text; integers come back as long, other numbers as double. Throws JsonException on bad text.</summary>
        public static object DeserializeObject(string json)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                return Convert(doc.RootElement);
            }
        }

        public static string SerializeObject(object value)
        {
            return System.Text.Json.JsonSerializer.Serialize(value, sOptions);
        }

        private static object Convert(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    JsonObject obj = new JsonObject();
                    foreach (JsonProperty p in e.EnumerateObject())
                    {
                        obj[p.Name] = Convert(p.Value);
                    }
                    return obj;
                case JsonValueKind.Array:
                    JsonArray array = new JsonArray();
                    foreach (JsonElement item in e.EnumerateArray())
                    {
                        array.Add(Convert(item));
                    }
                    return array;
                case JsonValueKind.String:
                    return e.GetString();
                case JsonValueKind.Number:
                    return e.TryGetInt64(out long l) ? l : (object)e.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }
    }
}
