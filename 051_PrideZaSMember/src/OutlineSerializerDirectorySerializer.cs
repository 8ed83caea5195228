using PrideZa.Structure.Presentation;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app: Tells whether the report draws the GMNIA pictures.</summary>
	internal static class OutlineSerializerDirectorySerializer
	{
		internal static bool UpdateDirectory(IReportSettings settings)
		{
			return settings.GMNIADrawing;
		}
	}
}
