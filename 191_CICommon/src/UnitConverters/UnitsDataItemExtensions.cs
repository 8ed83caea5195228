namespace CI.Common.UnitConverters
{
	/// <summary>
	/// A units item's members under the names that 097's cost tree reads them by.
	/// </summary>
	public static class UnitsDataItemExtensions
	{
		extension(IUnitsDataItem item)
		{
			/// <summary>The .NET format of a value shown in the unit chosen: fixed point with the item's decimals ("F3").</summary>
			public string FormatExpresion => "F" + item.Decimals;
		}
	}
}
