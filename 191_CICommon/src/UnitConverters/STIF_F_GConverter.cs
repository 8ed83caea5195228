namespace CI.Common.UnitConverters
{
	/// <summary>
	/// Turns a value of the kind <see cref="UnitsEnum.STIF_F_G"/> from its SI base unit into the unit chosen for it, and back.
	/// </summary>
	public class STIF_F_GConverter : StraightConverter
	{
		/// <summary>Initializes a new instance of the <see cref="STIF_F_GConverter"/> class.</summary>
		public STIF_F_GConverter()
			: base(UnitsEnum.STIF_F_G)
		{
		}
	}
}
