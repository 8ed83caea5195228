/*
 * Newtonsoft converter that reads JSON into the concrete SteelSetup subclass for the code type
 * fixed at construction. The JSON content does not choose the type. Writing is unsupported and
 * throws.
 */
using SyneLin.OpenModel;
using SyneLin.WsLibCssService;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace PrideZa.ConnHiddenCalculator.Serializers
{
	public class SteelSetupConverter : JsonConverter<SteelSetup>
	{
		private CodeType codeType;

		public SteelSetupConverter(CodeType codeType)
		{
			this.codeType = codeType;
		}

		public override SteelSetup ReadJson(JsonReader reader, Type objectType, SteelSetup existingValue, bool hasExistingValue, JsonSerializer serializer)
		{
			// Loads the whole object first, then maps it with ToObject, which uses a default
			// serializer rather than the one passed in. For example, ECEN yields SteelSetupECEN.
			JObject val = JObject.Load(reader);
			switch (codeType)
			{
				case CodeType.ANSI360:
					return val.ToObject<SteelSetupAISC>();
				case CodeType.AS:
					return val.ToObject<SteelSetupAUS>();
				case CodeType.CISC:
					return val.ToObject<SteelSetupCISC>();
				case CodeType.ECEN:
					return val.ToObject<SteelSetupECEN>();
				case CodeType.RUSNIP:
					return val.ToObject<SteelSetupRUS>();
				case CodeType.IND:
					return val.ToObject<SteelSetupIND>();
				case CodeType.HKG:
					return val.ToObject<SteelSetupHKG>();
				// Any code type not listed here throws.
				default:
					throw new Exception("Not valid codeType");
			}
		}

		/// <summary>
		/// Serializing a SteelSetup with this converter registered throws.
		/// </summary>
		public override void WriteJson(JsonWriter writer, SteelSetup value, JsonSerializer serializer)
		{
			throw new NotSupportedException();
		}
	}
}
