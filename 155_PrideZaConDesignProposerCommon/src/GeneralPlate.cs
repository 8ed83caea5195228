using System;

namespace PrideZa.ConDesignProposer.Common
{
	/// <summary>
	/// Flags, so one plate entry can be, e.g., Rib | Doubler = 5.
	/// </summary>
	[Flags]
	public enum GeneralPlateType
	{
		None = 0,
		Rib = 1,
		Widener = 2,
		Doubler = 4,

		// Values that files of another version name (ConTypologyFactory.OperationsInfo): appended, so stored numbers keep theirs.
		BeamStiffener = 0x8,
		ColumnStiffener = 0x10,
		Fitting = 0x20
	}

	public class GeneralPlate
	{
		public int Count { get; set; }

		public GeneralPlateType GeneralPlateType { get; set; }
	}
}
