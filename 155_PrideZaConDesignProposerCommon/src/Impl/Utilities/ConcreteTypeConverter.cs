/*
 * Newtonsoft.Json converter that reads JSON as the concrete type T, so a property declared as an
 * interface, such as ConDesignData.Manufacture, receives a T instance; writing passes the value
 * back to the serializer unchanged.
 */
using Newtonsoft.Json;
using System;

namespace PrideZa.ConDesignProposer.Common.Impl.Utilities
{
	public class ConcreteTypeConverter<T> : JsonConverter
	{
		public override bool CanConvert(Type objectType)
		{
			return true; // if this is true it will run every time
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			// Ignores objectType and always builds a T.
			return serializer.Deserialize<T>(reader);
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			serializer.Serialize(writer, value);
		}
	}
}
