using System.Collections.Generic;
using GALVENO.StructModel.Structure;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives the design members of a substructure's geometry.</summary>
	internal static class StubOptions
	{
		internal static IEnumerable<IDesignMemberInSubStructure> UpdateDirectory(ISubStructureGeometry geometry)
		{
			return geometry.DesignMembers;
		}
	}
}
