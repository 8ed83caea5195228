namespace CI.Common.UnitConverters
{
	/// <summary>
	/// Turns a value of the kind <see cref="UnitsEnum.GLLL"/> from its SI base unit into the unit chosen for it, and back.
	/// </summary>
	public class GLLLConverter : StraightConverter
	{
		/// <summary>Initializes a new instance of the <see cref="GLLLConverter"/> class.</summary>
		public GLLLConverter()
			: base(UnitsEnum.GLLL)
		{
		}
	}
}
