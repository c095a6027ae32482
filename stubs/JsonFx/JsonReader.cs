// Stand-in for JsonFx.Json.JsonReader (JsonFx JSON library): reads JSON into public fields and properties through Newtonsoft.Json.
using System;
using Newtonsoft.Json;

namespace JsonFx.Json
{
    public class JsonReader
    {
        public static T Deserialize<T>(string value)
        {
            return JsonConvert.DeserializeObject<T>(value);
        }

        public static object Deserialize(string value, Type type)
        {
            return JsonConvert.DeserializeObject(value, type);
        }
    }
}
