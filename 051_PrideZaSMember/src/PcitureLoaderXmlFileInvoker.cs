using CI.DataModel;
using GALVENO.StructModel.Structure;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: finds the presented substructure by its id (MemoryLoader hands its result as out, the other callers as ref).</summary>
	internal static class PcitureLoaderXmlFileInvoker
	{
		internal static void UpdateDirectory(IContainer<ISubStructure> container, int id, ref ISubStructure subStructure)
		{
			container.TryGetItem(id, out subStructure);
		}
	}
}
