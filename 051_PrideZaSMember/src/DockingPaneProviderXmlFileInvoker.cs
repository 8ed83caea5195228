using System.Collections.Generic;
using GALVENO.Services.CheckResults;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives the member id of a check's entry.</summary>
	internal static class DockingPaneProviderXmlFileInvoker
	{
		internal static int UpdateDirectory(ref KeyValuePair<int, ICheckResult1DKey> entry)
		{
			return entry.Key;
		}
	}
}
