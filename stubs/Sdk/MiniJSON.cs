// Stand-in for the MiniJSON script: JSON text to and from dictionaries, lists, strings, numbers
// (whole numbers as long, others as double), bools and null. System.Text.Json does the parsing.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Json;

namespace MiniJSON
{
    public static class Json
    {
        /// <summary>Null for text that is not JSON.</summary>
        public static object Deserialize(string json)
        {
            if (json == null)
                return null;
            try
            {
                // JsonDocument refuses nesting deeper than 64 levels by default, so such text
                // gives null here, where MiniJSON parses it.
                using (JsonDocument document = JsonDocument.Parse(json))
                    return ToObject(document.RootElement);
            }
            catch (JsonException)
            {
                return null;
            }
        }

        static object ToObject(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    var dict = new Dictionary<string, object>();
                    foreach (JsonProperty property in element.EnumerateObject())
                        dict[property.Name] = ToObject(property.Value);
                    return dict;
                case JsonValueKind.Array:
                    var list = new List<object>();
                    foreach (JsonElement item in element.EnumerateArray())
                        list.Add(ToObject(item));
                    return list;
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Number:
                    long whole;
                    return element.TryGetInt64(out whole) ? (object)whole : element.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }

        public static string Serialize(object obj)
        {
            var stream = new MemoryStream();
            using (var writer = new Utf8JsonWriter(stream))
                Write(writer, obj);
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        /// <summary>
        /// A NaN or infinite float or double throws here, because WriteRawValue checks by default
        /// that its text is valid JSON; MiniJSON appends such text unchecked.
        /// </summary>
        static void Write(Utf8JsonWriter writer, object value)
        {
            if (value == null)
                writer.WriteNullValue();
            else if (value is string || value is char || value is System.Enum)
                writer.WriteStringValue(value.ToString());
            else if (value is bool)
                writer.WriteBooleanValue((bool)value);
            else if (value is IDictionary)
            {
                writer.WriteStartObject();
                foreach (DictionaryEntry entry in (IDictionary)value)
                {
                    writer.WritePropertyName(entry.Key.ToString());
                    Write(writer, entry.Value);
                }
                writer.WriteEndObject();
            }
            else if (value is IEnumerable)
            {
                writer.WriteStartArray();
                foreach (object item in (IEnumerable)value)
                    Write(writer, item);
                writer.WriteEndArray();
            }
            else if (value is float)
                writer.WriteRawValue(((float)value).ToString("R", CultureInfo.InvariantCulture));
            else if (value is double || value is decimal || value is int || value is long || value is uint || value is ulong
                || value is short || value is ushort || value is byte || value is sbyte)
                writer.WriteRawValue(System.Convert.ToString(value, CultureInfo.InvariantCulture));
            else
                writer.WriteStringValue(value.ToString());
        }
    }
}
