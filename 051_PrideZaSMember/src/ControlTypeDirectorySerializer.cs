using PrideZa.ReportTools.ReportModel;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: sets the level of a report's chapter header.</summary>
	internal static class ControlTypeDirectorySerializer
	{
		internal static void UpdateDirectory(ChapterHeader header, int level)
		{
			header.Level = level;
		}
	}
}
