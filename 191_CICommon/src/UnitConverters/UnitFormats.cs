namespace CI.Common.UnitConverters
{
	/// <summary>
	/// The formats the values are written in, read from the units in use
	/// (<see cref="UnitDataControler"/>): <c>Units.GetFormat(i)</c> is the format group of the
	/// i-th kind of quantity of <see cref="UnitsData.Data"/>, as 101's weld views read
	/// <c>UnitsData.Data[2]</c> for plate lengths.
	/// </summary>
	public sealed class UnitFormats
	{
		private UnitFormats()
		{
		}

		/// <summary>Gets the one instance.</summary>
		public static UnitFormats Instance { get; } = new UnitFormats();

		/// <summary>Gets the table of the units' formats (the units in use).</summary>
		public UnitFormats Units => this;

		/// <summary>Returns the format group of the kind of quantity at the index.</summary>
		public UnitFormatGroup GetFormat(int index)
		{
			return new UnitFormatGroup(UnitDataControler.Instance.UnitsData.Data[index]);
		}
	}
}
