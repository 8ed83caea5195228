using System.Windows;
using PrideZa.ReportTools.ReportModel;

namespace PrideZa.SMember
{
	/// <summary>
	/// The holder call of <see cref="ToolboxHelperDirectorySerializer"/> (declared in Shapes.cs with its field only), given to it as a
	/// static extension member: aligns a column of a report's table.
	/// </summary>
	internal static class ToolboxHelperDirectorySerializerHolder
	{
		extension(ToolboxHelperDirectorySerializer)
		{
			internal static void UpdateDirectory(TableColumnDefinition column, HorizontalAlignment alignment)
			{
				column.HorizontalAlignment = alignment;
			}
		}
	}
}
