using PrideZa.Structure.Presentation;

namespace PrideZa.SMember
{
	/// <summary>
	/// The holder call of <see cref="ToolbarSetDirectorySerializer"/> (declared in Shapes.cs with its field only), given to it as a
	/// static extension member: tells whether the report draws the LBA (eigen shape) picture.
	/// </summary>
	internal static class ToolbarSetDirectorySerializerHolder
	{
		extension(ToolbarSetDirectorySerializer)
		{
			internal static bool UpdateDirectory(IReportSettings settings)
			{
				return settings.LBADrawing;
			}
		}
	}
}
