using GALVENO.StructModel.Structure;
using SyneLin.Connections.Structure;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app: Gives the substructure of a steel structure model.</summary>
	internal static class DirectoryStackXmlFileInvoker
	{
		internal static ISubStructure UpdateDirectory(ISteelStructureModel model)
		{
			return model.Substructure;
		}
	}
}
