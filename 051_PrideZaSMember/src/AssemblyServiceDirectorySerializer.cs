using PrideZa.ReportTools.ReportModel;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app: Sets how a report picture is sized.</summary>
	internal static class AssemblyServiceDirectorySerializer
	{
		internal static void UpdateDirectory(ImageBox image, ImageBox.ImageSizeMode sizeMode)
		{
			image.SizeMode = sizeMode;
		}
	}
}
