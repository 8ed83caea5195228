using System.Collections.Generic;
using PrideZa.Structure.Presentation.ResultsData;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives the plates' results rows.</summary>
	internal static class NetworkHelperXmlFileInvoker
	{
		internal static IEnumerable<PlateResultData> UpdateDirectory(PlatesResultData plates)
		{
			return plates.PlateResults;
		}
	}
}
