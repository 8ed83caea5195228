using SyneLin.Connections.Structure;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives the loading of a structural model.</summary>
	internal static class MemoryEventArgsDirectorySerializer
	{
		internal static ILoadingModel UpdateDirectory(ISteelStructureModel model)
		{
			return model.Loading;
		}
	}
}
