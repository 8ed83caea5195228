namespace CI.Common.UnitConverters
{
	/// <summary>
	/// Turns a value of the kind <see cref="UnitsEnum.STIF_FG_Angle"/> from its SI base unit into the unit chosen for it, and back.
	/// </summary>
	public class STIF_FG_AngleConverter : StraightConverter
	{
		/// <summary>Initializes a new instance of the <see cref="STIF_FG_AngleConverter"/> class.</summary>
		public STIF_FG_AngleConverter()
			: base(UnitsEnum.STIF_FG_Angle)
		{
		}
	}
}
