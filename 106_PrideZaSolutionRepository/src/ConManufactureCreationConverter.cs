using Newtonsoft.Json.Converters;
using PrideZa.ConDesignProposer.Common;
using System;

namespace PrideZa.SolutionRepository
{
	/// <summary>
	/// Reads each manufacture into an object that the models factory creates.
	/// </summary>
	public class ConManufactureCreationConverter : CustomCreationConverter<ConManufacture>
	{
		private readonly ConDesignerModelsFactory factory;

		public ConManufactureCreationConverter(ConDesignerModelsFactory factory)
		{
			this.factory = factory;
		}

		public override ConManufacture Create(Type objectType)
		{
			return this.factory.CreateManufacture();
		}
	}
}
