namespace CI.Common.UnitConverters
{
	/// <summary>
	/// Turns a value of the kind <see cref="UnitsEnum.Mass"/> from its SI base unit into the unit chosen for it, and back.
	/// </summary>
	public class MassConverter : StraightConverter
	{
		/// <summary>Initializes a new instance of the <see cref="MassConverter"/> class.</summary>
		public MassConverter()
			: base(UnitsEnum.Mass)
		{
		}
	}
}
