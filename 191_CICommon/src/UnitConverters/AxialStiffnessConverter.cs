namespace CI.Common.UnitConverters
{
	/// <summary>
	/// Turns a value of the kind <see cref="UnitsEnum.AxialStiffness"/> from its SI base unit into the unit chosen for it, and back.
	/// </summary>
	public class AxialStiffnessConverter : StraightConverter
	{
		/// <summary>Initializes a new instance of the <see cref="AxialStiffnessConverter"/> class.</summary>
		public AxialStiffnessConverter()
			: base(UnitsEnum.AxialStiffness)
		{
		}
	}
}
