// Stand-in for the JsonFx library, outside code: its reader and writer hand on to Newtonsoft.Json,
// with public fields as the members and lists read in place of the ones the classes start with.
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace JsonFx.Json
{
    public class JsonReader
    {
        internal static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            Converters = { new StringEnumConverter() },
        };

        public static T Deserialize<T>(string value) { return JsonConvert.DeserializeObject<T>(value, Settings); }
    }

    public class JsonWriter
    {
        public static string Serialize(object value) { return JsonConvert.SerializeObject(value, Formatting.Indented, JsonReader.Settings); }
    }
}
