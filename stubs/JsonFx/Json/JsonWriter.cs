// Replacement for JsonFx: JsonWriter writes an object as JSON text through Newtonsoft.Json, by
// public field name.
using Newtonsoft.Json;

namespace JsonFx.Json
{
    public class JsonWriter
    {
        public static string Serialize(object value)
        {
            return JsonConvert.SerializeObject(value, FieldJson.Settings);
        }
    }
}
