namespace CI.Common.UnitConverters
{
	/// <summary>
	/// Turns the diameter of a tendon or a bar, a length of the kind <see cref="UnitsEnum.PL"/>
	/// as the section's dimensions, from its SI base unit into the unit chosen for it, and back.
	/// </summary>
	public class TendonDiameterConverter : StraightConverter
	{
		/// <summary>Initializes a new instance of the <see cref="TendonDiameterConverter"/> class.</summary>
		public TendonDiameterConverter()
			: base(UnitsEnum.PL)
		{
		}
	}
}
