using System.Collections.Generic;

namespace PrideZa.ConDesignProposer.Common
{
	/// <summary>
	/// Defines element connection as is defined on CON database, except GUID - CDP part.
	/// </summary>
	public class ConManufacture : IConManufacture
	{
		/// <summary>
		/// Flags value; see ManufacturingTypes for combinations.
		/// </summary>
		public ManufacturingTypes ManufacturingType { get; set; }

		public string ConnectionTemplate { get; set; }

		/// <summary>
		/// Null unless set; no list is created by default.
		/// </summary>
		public List<ConPart> ConParts { get; set; }

		public OperationsInfo OperationsInfo { get; set; }

		/// <summary>
		/// Gets connection name specified on CON.
		/// </summary>
		public virtual string GetTemplate() { return ConnectionTemplate; }
	}
}
