using GALVENO.StructModel.Structure;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives the geometry of a substructure.</summary>
	internal static class NodeService
	{
		internal static ISubStructureGeometry UpdateDirectory(ISubStructure subStructure)
		{
			return subStructure.Geometry;
		}
	}
}
