namespace CI.Common.UnitConverters
{
	/// <summary>
	/// Turns a value of the kind <see cref="UnitsEnum.M_L"/> from its SI base unit into the unit chosen for it, and back.
	/// </summary>
	public class M_LConverter : StraightConverter
	{
		/// <summary>Initializes a new instance of the <see cref="M_LConverter"/> class.</summary>
		public M_LConverter()
			: base(UnitsEnum.M_L)
		{
		}
	}
}
