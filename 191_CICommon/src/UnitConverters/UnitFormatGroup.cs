namespace CI.Common.UnitConverters
{
	/// <summary>
	/// The format group of one kind of quantity (<see cref="UnitFormats.GetFormat"/>): its length
	/// unit as chosen, whose <see cref="IUnitsDataItem.Format"/> tells how the values are written.
	/// </summary>
	public sealed class UnitFormatGroup
	{
		public UnitFormatGroup(IUnitsDataItem length)
		{
			this.Length = length;
		}

		/// <summary>Gets the kind's units as chosen.</summary>
		public IUnitsDataItem Length { get; }
	}
}
