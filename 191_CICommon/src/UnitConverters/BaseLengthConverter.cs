namespace CI.Common.UnitConverters
{
	/// <summary>
	/// Turns a length in metres into the unit chosen for lengths, or for the kind of quantity
	/// that <see cref="StraightConverter.Key"/> is set to, and back.
	/// </summary>
	public class BaseLengthConverter : StraightConverter
	{
		/// <summary>Initializes a new instance of the <see cref="BaseLengthConverter"/> class for lengths in metres.</summary>
		public BaseLengthConverter()
			: base(UnitsEnum.GL)
		{
		}

		/// <summary>Initializes a new instance of the <see cref="BaseLengthConverter"/> class.</summary>
		protected BaseLengthConverter(UnitsEnum key)
			: base(key)
		{
		}
	}
}
