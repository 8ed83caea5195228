using System.Collections.Generic;

namespace SyneLin.MprlService.ConversionTable
{
	/// <summary>
	/// A table that turns the name of a library element (a section, a material) into the other
	/// names it goes by, row by row.
	/// </summary>
	public interface IMprlNameConversionTable
	{
		List<MprlCTRow> Rows { get; }

		bool TryConvertName(string elementName, out string[] alternativeNames);
	}
}
