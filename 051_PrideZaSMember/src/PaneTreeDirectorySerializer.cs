using PrideZa.ReportTools.ReportModel;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: makes a report's table.</summary>
	internal static class PaneTreeDirectorySerializer
	{
		internal static SimpleTable UpdateDirectory()
		{
			return new SimpleTable();
		}
	}
}
