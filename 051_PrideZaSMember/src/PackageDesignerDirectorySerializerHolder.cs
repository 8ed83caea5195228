using System.Collections.Generic;
using PrideZa.ReportTools.ReportModel;

namespace PrideZa.SMember
{
	/// <summary>
	/// The holder call of <see cref="PackageDesignerDirectorySerializer"/> (declared in Package.cs with its field only), given to it as a
	/// static extension member: makes the list of a section's tables.
	/// </summary>
	internal static class PackageDesignerDirectorySerializerHolder
	{
		extension(PackageDesignerDirectorySerializer)
		{
			internal static List<SimpleTable> UpdateDirectory()
			{
				return new List<SimpleTable>();
			}
		}
	}
}
