using System.Collections.Generic;
using GALVENO.StructModel.Loading;
using SyneLin.Connections.Structure;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives the load cases of a loading.</summary>
	internal static class BuilderQueueXmlFileInvoker
	{
		internal static List<ILoadCase> UpdateDirectory(ILoadingModel loading)
		{
			return loading.LoadCases;
		}
	}
}
