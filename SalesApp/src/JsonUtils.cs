using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SalesApp
{
    public static class JsonUtils
    {
        /// <summary>
        /// Performs a structural cast of the structure represented by the [val] JSON
        /// array [val] into the .NET object type T using reflection and properties.
        /// </summary>
        /// <typeparam name="T">Destination .NET type</typeparam>
        /// <param name="val">Source JSON array blob</param>
        public static T Cast<T>(this JArray val)
        {
            // Any failure, including JSON that does not match T, returns default(T) (null for
            // reference types) instead of throwing.
            try
            {
                // Round-trips through a JSON string, so T is built by normal deserialization
                // rules.
                var json = JsonConvert.SerializeObject(val);
                return JsonConvert.DeserializeObject<T>(json);
            }
            catch (Exception)
            {
                return default(T);
            }
        }
    }
}
