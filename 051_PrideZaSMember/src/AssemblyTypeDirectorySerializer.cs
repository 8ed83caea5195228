using System.Collections.Generic;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives how many load names there are.</summary>
	internal static class AssemblyTypeDirectorySerializer
	{
		internal static int UpdateDirectory(IList<string> names)
		{
			return names.Count;
		}
	}
}
