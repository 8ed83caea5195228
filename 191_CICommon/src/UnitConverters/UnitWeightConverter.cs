namespace CI.Common.UnitConverters
{
	/// <summary>
	/// Turns a value of the kind <see cref="UnitsEnum.UnitWeight"/> from its SI base unit into the unit chosen for it, and back.
	/// </summary>
	public class UnitWeightConverter : StraightConverter
	{
		/// <summary>Initializes a new instance of the <see cref="UnitWeightConverter"/> class.</summary>
		public UnitWeightConverter()
			: base(UnitsEnum.UnitWeight)
		{
		}
	}
}
