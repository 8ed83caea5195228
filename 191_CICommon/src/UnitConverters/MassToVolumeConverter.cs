namespace CI.Common.UnitConverters
{
	/// <summary>
	/// Turns a value of the kind <see cref="UnitsEnum.MassToVolume"/> from its SI base unit into the unit chosen for it, and back.
	/// </summary>
	public class MassToVolumeConverter : StraightConverter
	{
		/// <summary>Initializes a new instance of the <see cref="MassToVolumeConverter"/> class.</summary>
		public MassToVolumeConverter()
			: base(UnitsEnum.MassToVolume)
		{
		}
	}
}
