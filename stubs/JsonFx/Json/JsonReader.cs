// Replacement for JsonFx: JsonReader reads JSON text into a typed object through Newtonsoft.Json,
// by public field name; a key missing from the text leaves its field at the default.
using System;
using Newtonsoft.Json;

namespace JsonFx.Json
{
    public class JsonReader
    {
        public static T Deserialize<T>(string value)
        {
            return (T)Deserialize(value, typeof(T));
        }

        public static object Deserialize(string value, Type type)
        {
            return JsonConvert.DeserializeObject(value, type, FieldJson.Settings);
        }
    }
}
