/*
 * Deep-copies a value by serializing it to JSON with Newtonsoft and deserializing it back.
 */
using Newtonsoft.Json;

namespace RalleLia.Helpers
{
    static class Extensions
    {
        public static T DeepCopy<T>(this T value) => JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(value));

    }
}
