// Replacement for JsonFx: the Newtonsoft.Json settings that make it read and write as JsonFx does
// for the game's data classes: an object's public instance fields by name (no properties), strings
// kept as written (no date guessing), and byte[] written as an array of numbers rather than
// Base64 (read from either).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace JsonFx.Json
{
    internal static class FieldJson
    {
        internal static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new PublicFieldResolver(),
            DateParseHandling = DateParseHandling.None,
            Converters = { new ByteArrayConverter() },
        };

        private sealed class PublicFieldResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                return objectType.GetFields(BindingFlags.Public | BindingFlags.Instance).Cast<MemberInfo>().ToList();
            }
        }

        private sealed class ByteArrayConverter : JsonConverter<byte[]>
        {
            public override void WriteJson(Newtonsoft.Json.JsonWriter writer, byte[] value, JsonSerializer serializer)
            {
                writer.WriteStartArray();
                foreach (byte b in value) writer.WriteValue(b);
                writer.WriteEndArray();
            }

            public override byte[] ReadJson(Newtonsoft.Json.JsonReader reader, Type objectType, byte[] existingValue, bool hasExistingValue, JsonSerializer serializer)
            {
                if (reader.TokenType == JsonToken.Null) return null;
                if (reader.TokenType == JsonToken.String) return Convert.FromBase64String((string)reader.Value);
                List<byte> bytes = new List<byte>();
                while (reader.Read() && reader.TokenType != JsonToken.EndArray)
                    bytes.Add(Convert.ToByte(reader.Value));
                return bytes.ToArray();
            }
        }
    }
}
