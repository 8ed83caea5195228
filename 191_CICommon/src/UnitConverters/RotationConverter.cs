namespace CI.Common.UnitConverters
{
	/// <summary>
	/// Turns a value of the kind <see cref="UnitsEnum.Rotation"/> from its SI base unit into the unit chosen for it, and back.
	/// </summary>
	public class RotationConverter : StraightConverter
	{
		/// <summary>Initializes a new instance of the <see cref="RotationConverter"/> class.</summary>
		public RotationConverter()
			: base(UnitsEnum.Rotation)
		{
		}
	}
}
