using System.Collections.Generic;
using PrideZa.ReportTools.ReportModel;

namespace PrideZa.SMember
{
	/// <summary>
	/// The holder call of <see cref="ViewDirectorySerializer"/> (declared in SerializeExtensions.cs with its field only), given to it as a
	/// static extension member: makes a list of a table's columns.
	/// </summary>
	internal static class ViewDirectorySerializerHolder
	{
		extension(ViewDirectorySerializer)
		{
			internal static List<TableColumnDefinition> UpdateDirectory()
			{
				return new List<TableColumnDefinition>();
			}
		}
	}
}
