using System.Collections.Generic;

namespace PrideZa.ConDesignProposer.Common
{
	/// <summary>
	/// Defines element connection as is defined on CON database, except GUID - CDP part.
	/// </summary>
	public interface IConManufacture
	{
		ManufacturingTypes ManufacturingType { get; set; }

		List<ConPart> ConParts { get; set; }

		/// <summary>
		/// Gets connection name specified on CON.
		/// </summary>
		string GetTemplate();

		OperationsInfo OperationsInfo { get; set; }
	}
}
