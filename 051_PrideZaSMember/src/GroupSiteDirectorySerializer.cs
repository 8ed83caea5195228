using PrideZa.ReportTools.ReportModel;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app: Makes an empty report picture.</summary>
	internal static class GroupSiteDirectorySerializer
	{
		internal static ImageBox UpdateDirectory()
		{
			return new ImageBox();
		}
	}
}
