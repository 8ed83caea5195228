namespace CI.Common.UnitConverters
{
	/// <summary>
	/// Turns a value of the kind <see cref="UnitsEnum.Curvature"/> from its SI base unit into the unit chosen for it, and back.
	/// </summary>
	public class CurvatureConverter : StraightConverter
	{
		/// <summary>Initializes a new instance of the <see cref="CurvatureConverter"/> class.</summary>
		public CurvatureConverter()
			: base(UnitsEnum.Curvature)
		{
		}
	}
}
