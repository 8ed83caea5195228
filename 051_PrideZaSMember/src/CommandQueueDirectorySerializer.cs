using System.Collections.Generic;
using PrideZa.Structure.Results;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives how many load cases have eigenvalues.</summary>
	internal static class CommandQueueDirectorySerializer
	{
		internal static int UpdateDirectory(Dictionary<int, EigenArray> eigenValues)
		{
			return eigenValues.Count;
		}
	}
}
