namespace CI.Common.UnitConverters
{
	/// <summary>
	/// Turns a value of the kind <see cref="UnitsEnum.GLL"/> from its SI base unit into the unit chosen for it, and back.
	/// </summary>
	public class GLLConverter : StraightConverter
	{
		/// <summary>Initializes a new instance of the <see cref="GLLConverter"/> class.</summary>
		public GLLConverter()
			: base(UnitsEnum.GLL)
		{
		}
	}
}
