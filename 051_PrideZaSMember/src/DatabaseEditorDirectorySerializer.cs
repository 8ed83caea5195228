using PrideZa.ReportTools.ReportModel;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app: Sets the picture file that a report picture shows.</summary>
	internal static class DatabaseEditorDirectorySerializer
	{
		internal static void UpdateDirectory(ImageBox image, string value)
		{
			image.Value = value;
		}
	}
}
