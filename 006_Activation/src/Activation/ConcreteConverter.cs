using Newtonsoft.Json;
using System;

namespace Activation
{
    /// <summary>
    /// Json converter that reads the concrete type TConcrete wherever TBase is asked for.
    /// </summary>
    internal sealed class ConcreteConverter<TConcrete, TBase> : JsonConverter where TConcrete : TBase
    {
        public override bool CanWrite => false;

        public override bool CanConvert(Type objectType) => objectType == typeof(TBase);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            return serializer.Deserialize(reader, typeof(TConcrete));
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
