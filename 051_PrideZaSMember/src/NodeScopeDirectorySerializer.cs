using PrideZa.ReportTools.ReportBuilder;
using PrideZa.ReportTools.ReportModel;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: adds a picture to the report.</summary>
	internal static class NodeScopeDirectorySerializer
	{
		internal static void UpdateDirectory(IReportBuilder builder, ImageBox image)
		{
			builder.AddImageBox(image);
		}
	}
}
