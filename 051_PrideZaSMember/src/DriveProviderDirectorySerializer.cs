using PrideZa.Structure.Presentation;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app: Gives how the report presents the MNA results.</summary>
	internal static class DriveProviderDirectorySerializer
	{
		internal static ReportPresentation UpdateDirectory(IReportSettings settings)
		{
			return settings.MNA;
		}
	}
}
