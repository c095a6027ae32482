// Stand-in for JsonFx.Json.JsonWriter (JsonFx JSON library): writes public fields and properties, and Hashtable/Dictionary entries, through Newtonsoft.Json.
using Newtonsoft.Json;

namespace JsonFx.Json
{
    public class JsonWriter
    {
        public static string Serialize(object value)
        {
            return JsonConvert.SerializeObject(value);
        }
    }
}
