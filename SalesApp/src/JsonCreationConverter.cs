using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SalesApp
{
    /// <summary>
    /// Creates a [JsonConverter] that allows the deserialization of abstract
    /// classes.
    /// </summary>
    public abstract class JsonCreationConverter<T> : JsonConverter
    {
        protected JsonCreationConverter()
        {
        }

        /// <summary>
        /// Create and return an instance of `T`.
        /// </summary>
        protected abstract T Create(Type objectType, JObject jObject);

        /// <summary>
        /// Hook that allows overrides to unpack deserialized data into whatever structures
        /// they need afterwards.
        /// </summary>
        protected virtual void Unpack(T obj) { }

        public override bool CanConvert(Type objectType) {
            // Matches T and every subtype, so this converter also handles properties declared as
            // the abstract T.
            return typeof(T).IsAssignableFrom(objectType);
        }

        /// <summary>
        /// The whole JSON object is loaded first so that Create can inspect any field to pick the
        /// concrete type. Then the serializer fills in the properties. Unpack runs only after every
        /// property is set.
        /// </summary>
        public override object ReadJson(
            JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Load JObject from stream
            JObject jObject = JObject.Load(reader);

            // Create target object
            T target = Create(objectType, jObject);

            // Populate the object properties
            serializer.Populate(jObject.CreateReader(), target);

            // Perform post-construction unpacking
            Unpack(target);

            return target;
        }

        /// <summary>
        /// Not supported!
        /// </summary>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new Exception("Not supported!");
        }
    }
}
