namespace CI.Common.UnitConverters
{
	/// <summary>
	/// Turns a value of the kind <see cref="UnitsEnum.Coeff"/> from its SI base unit into the unit chosen for it, and back.
	/// </summary>
	public class CoeffConverter : StraightConverter
	{
		/// <summary>Initializes a new instance of the <see cref="CoeffConverter"/> class.</summary>
		public CoeffConverter()
			: base(UnitsEnum.Coeff)
		{
		}
	}
}
