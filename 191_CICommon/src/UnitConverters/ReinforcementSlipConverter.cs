namespace CI.Common.UnitConverters
{
	/// <summary>
	/// Turns a value of the kind <see cref="UnitsEnum.ReinforcementSlip"/> from its SI base unit into the unit chosen for it, and back.
	/// </summary>
	public class ReinforcementSlipConverter : StraightConverter
	{
		/// <summary>Initializes a new instance of the <see cref="ReinforcementSlipConverter"/> class.</summary>
		public ReinforcementSlipConverter()
			: base(UnitsEnum.ReinforcementSlip)
		{
		}
	}
}
