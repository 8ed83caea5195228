using System.Collections.Generic;
using PrideZa.Structure.Results;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives the eigenvalues of a load case's entry.</summary>
	internal static class DockingPaneProviderDirectorySerializer
	{
		internal static EigenArray UpdateDirectory(ref KeyValuePair<int, EigenArray> entry)
		{
			return entry.Value;
		}
	}
}
