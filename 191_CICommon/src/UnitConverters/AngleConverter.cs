namespace CI.Common.UnitConverters
{
	/// <summary>
	/// Turns a value of the kind <see cref="UnitsEnum.PhyAngle"/> from its SI base unit into the unit chosen for it, and back.
	/// </summary>
	public class AngleConverter : StraightConverter
	{
		/// <summary>Initializes a new instance of the <see cref="AngleConverter"/> class.</summary>
		public AngleConverter()
			: base(UnitsEnum.PhyAngle)
		{
		}
	}
}
