using Newtonsoft.Json;
using System.Collections.Generic;

namespace PrideZa.SolutionRepository
{
	/// <summary>
	/// Serializer options: the converters of the options it wraps, then its own.
	/// </summary>
	public class IdeaSerializatorOptions
	{
		private readonly IdeaSerializatorOptions inner;

		private readonly JsonConverter converter;

		public IdeaSerializatorOptions(IdeaSerializatorOptions inner, JsonConverter converter)
		{
			this.inner = inner;
			this.converter = converter;
		}

		public IEnumerable<JsonConverter> Converters
		{
			get
			{
				if (this.inner != null)
				{
					foreach (JsonConverter innerConverter in this.inner.Converters)
					{
						yield return innerConverter;
					}
				}

				if (this.converter != null)
				{
					yield return this.converter;
				}
			}
		}
	}
}
