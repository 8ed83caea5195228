using System.Collections.Generic;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives the name of a load case, by its id.</summary>
	internal static class OptionsTableDirectorySerializer
	{
		internal static string UpdateDirectory(IDictionary<int, string> loadNames, int loadCaseId)
		{
			return loadNames[loadCaseId];
		}
	}
}
