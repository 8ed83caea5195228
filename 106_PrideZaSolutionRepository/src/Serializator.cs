using Newtonsoft.Json;
using System.Linq;

namespace PrideZa.SolutionRepository
{
	/// <summary>
	/// Reads the design sets' JSON data with the converters of its options.
	/// </summary>
	public class Serializator
	{
		public const int SERIALIZATION_VERSION_CURRENT = 3;

		public IdeaSerializatorOptions SerializatorOption { get; set; }

		public T Deserialize<T>(string json)
		{
			var settings = new JsonSerializerSettings();
			if (this.SerializatorOption != null)
			{
				settings.Converters = this.SerializatorOption.Converters.ToList();
			}

			return JsonConvert.DeserializeObject<T>(json, settings);
		}
	}
}
