using PrideZa.ReportTools.ReportModel;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: sets the subtitle of a report's chapter header (the text with the application's version).</summary>
	internal static class DeviceConverterDirectorySerializer
	{
		internal static void UpdateDirectory(ChapterHeader header, string subtitle)
		{
			header.Subtitle = subtitle;
		}
	}
}
