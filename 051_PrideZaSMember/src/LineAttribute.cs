using System.Collections.Generic;
using GALVENO.Services.CheckResults;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives how many checks there are.</summary>
	internal static class LineAttribute
	{
		internal static int UpdateDirectory(Dictionary<int, ICheckResult1DKey> checks)
		{
			return checks.Count;
		}
	}
}
