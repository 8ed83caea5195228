using PrideZa.Structure.Presentation;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app: Tells whether the report draws the MNA pictures.</summary>
	internal static class MethodInvokerDirectorySerializer
	{
		internal static bool UpdateDirectory(IReportSettings settings)
		{
			return settings.MNADrawing;
		}
	}
}
