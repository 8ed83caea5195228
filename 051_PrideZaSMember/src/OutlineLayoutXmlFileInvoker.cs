using System.Collections.Generic;
using PrideZa.Structure.Presentation.ResultsData;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives the plates' design data (material, yield strength, limit strain) for the summary table.</summary>
	internal static class OutlineLayoutXmlFileInvoker
	{
		internal static IEnumerable<PlateDesignData> UpdateDirectory(PlatesResultData plates)
		{
			return plates.DesignData;
		}
	}
}
