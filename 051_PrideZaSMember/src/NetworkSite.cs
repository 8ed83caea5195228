using PrideZa.Structure.Presentation;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app: Gives the report settings of the presented project.</summary>
	internal static class NetworkSite
	{
		internal static IReportSettings UpdateDirectory(IPresentationData source)
		{
			return source.ReportSetup;
		}
	}
}
