using PrideZa.ReportTools.ReportBuilder;
using PrideZa.ReportTools.ReportModel;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: adds a picture, given by its file, to the report.</summary>
	internal static class DirectoryListDirectorySerializer
	{
		internal static void UpdateDirectory(IReportBuilder builder, string imageFile)
		{
			builder.AddImageBox(new ImageBox { Value = imageFile });
		}
	}
}
