using System.Collections.Generic;
using PrideZa.Structure.Results;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives the eigenvalues of a load case, by its id.</summary>
	internal static class DockingPaneQueueDirectorySerializer
	{
		internal static EigenArray UpdateDirectory(Dictionary<int, EigenArray> eigenValues, int loadCaseId)
		{
			return eigenValues[loadCaseId];
		}
	}
}
