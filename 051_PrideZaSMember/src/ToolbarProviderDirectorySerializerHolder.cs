using PrideZa.Structure.Presentation;

namespace PrideZa.SMember
{
	/// <summary>
	/// The holder call of <see cref="ToolbarProviderDirectorySerializer"/> (declared in Shapes.cs with its field only), given to it as a
	/// static extension member: gives how the report presents the LBA (eigen) results.
	/// </summary>
	internal static class ToolbarProviderDirectorySerializerHolder
	{
		extension(ToolbarProviderDirectorySerializer)
		{
			internal static ReportPresentation UpdateDirectory(IReportSettings settings)
			{
				return settings.LBA;
			}
		}
	}
}
