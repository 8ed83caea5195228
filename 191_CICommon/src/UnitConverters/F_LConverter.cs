namespace CI.Common.UnitConverters
{
	/// <summary>
	/// Turns a value of the kind <see cref="UnitsEnum.F_L"/> from its SI base unit into the unit chosen for it, and back.
	/// </summary>
	public class F_LConverter : StraightConverter
	{
		/// <summary>Initializes a new instance of the <see cref="F_LConverter"/> class.</summary>
		public F_LConverter()
			: base(UnitsEnum.F_L)
		{
		}
	}
}
