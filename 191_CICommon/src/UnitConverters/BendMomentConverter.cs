namespace CI.Common.UnitConverters
{
	/// <summary>
	/// Turns a value of the kind <see cref="UnitsEnum.Moment"/> from its SI base unit into the unit chosen for it, and back.
	/// </summary>
	public class BendMomentConverter : StraightConverter
	{
		/// <summary>Initializes a new instance of the <see cref="BendMomentConverter"/> class.</summary>
		public BendMomentConverter()
			: base(UnitsEnum.Moment)
		{
		}
	}
}
