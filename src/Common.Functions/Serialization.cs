/*
 * Serializes any object to JSON with the default Json.NET settings.
 */
using Newtonsoft.Json;

namespace Common.Functions
{
    public static class Serialization
    {
        public static string JsonObjectToString(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }
    }
}
