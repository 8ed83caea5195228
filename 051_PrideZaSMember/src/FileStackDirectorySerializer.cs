using PrideZa.Structure.Presentation;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app: Gives how the report presents the GMNIA results.</summary>
	internal static class FileStackDirectorySerializer
	{
		internal static ReportPresentation UpdateDirectory(IReportSettings settings)
		{
			return settings.GMNIA;
		}
	}
}
