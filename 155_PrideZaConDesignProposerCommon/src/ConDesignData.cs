using Newtonsoft.Json;
using PrideZa.ConDesignProposer.Common.Impl.Utilities;

namespace PrideZa.ConDesignProposer.Common
{
	/// <summary>
	/// Pairs the connection geometry with its manufacturing definition; both start as fresh
	/// instances, so neither is null on a new object.
	/// </summary>
	public class ConDesignData
	{
		/// <summary>
		/// Defines geometry of connection.
		/// </summary>
		public ConTypology Typology { get; set; } = new ConTypology();

		/// <summary>
		/// Defines connection on CON database.
		/// </summary>
		[JsonConverter(typeof(ConcreteTypeConverter<ConManufacture>))]
		public IConManufacture Manufacture { get; set; } = new ConManufacture();
	}
}
