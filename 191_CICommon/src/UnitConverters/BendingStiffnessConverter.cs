namespace CI.Common.UnitConverters
{
	/// <summary>
	/// Turns a value of the kind <see cref="UnitsEnum.BendingStiffness"/> from its SI base unit into the unit chosen for it, and back.
	/// </summary>
	public class BendingStiffnessConverter : StraightConverter
	{
		/// <summary>Initializes a new instance of the <see cref="BendingStiffnessConverter"/> class.</summary>
		public BendingStiffnessConverter()
			: base(UnitsEnum.BendingStiffness)
		{
		}
	}
}
