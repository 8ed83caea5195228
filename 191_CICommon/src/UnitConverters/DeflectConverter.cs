namespace CI.Common.UnitConverters
{
	/// <summary>
	/// Turns a value of the kind <see cref="UnitsEnum.Deflection"/> from its SI base unit into the unit chosen for it, and back.
	/// </summary>
	public class DeflectConverter : StraightConverter
	{
		/// <summary>Initializes a new instance of the <see cref="DeflectConverter"/> class.</summary>
		public DeflectConverter()
			: base(UnitsEnum.Deflection)
		{
		}
	}
}
