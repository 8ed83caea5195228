using System.Collections.Generic;
using PrideZa.Structure.Presentation.ResultsData;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives the governing plate's result (the extreme one).</summary>
	internal static class LineProvider
	{
		internal static PlateResultData UpdateDirectory(IEnumerable<PlateResultData> plates)
		{
			return plates.Extreme();
		}
	}
}
