using System;

namespace PrideZa.ConDesignProposer.Common
{
	[Flags]
	public enum ManufacturingTypes
	{
		NotSet = 0,
		Welded = 1,
		Bolted = 2,
		Cleat = 4,
		Anchoring = 8,
		Modification = 16,
		/// <summary>
		/// Equals Welded | Bolted; keep it at 3 if either value changes.
		/// </summary>
		WeldedAndBolted = 3, //Welded & Bolted

		/// <summary>The name that 091's browser gives <see cref="Cleat"/>.</summary>
		CCWBC = Cleat,

		// Names that files of another version give these values (ConDataProviderService.ParametersLoads).
		Welding = Welded,
		Bolting = Bolted,
		NoActivity = NotSet,
		Cutting = 32,
	}
}
