namespace CI.Common.UnitConverters
{
	/// <summary>
	/// Turns a value of the kind <see cref="UnitsEnum.G1L"/> (per global length) from its SI base unit into the unit chosen for it, and back.
	/// </summary>
	public class G1LConverter : StraightConverter
	{
		/// <summary>Initializes a new instance of the <see cref="G1LConverter"/> class.</summary>
		public G1LConverter()
			: base(UnitsEnum.G1L)
		{
		}
	}
}
