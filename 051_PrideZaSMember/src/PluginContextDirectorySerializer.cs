using System.Collections.Generic;
using PrideZa.Structure.Results;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives a load case's critical factors, mode by mode.</summary>
	internal static class PluginContextDirectorySerializer
	{
		internal static IEnumerable<double> UpdateDirectory(EigenArray eigenValues)
		{
			return eigenValues.Values;
		}
	}
}
