using System.Collections.Generic;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives a load name by its index.</summary>
	internal static class PathEditorDirectorySerializer
	{
		internal static string UpdateDirectory(IList<string> names, int index)
		{
			return names[index];
		}
	}
}
