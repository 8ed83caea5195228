using System.Collections.Generic;
using GALVENO.StructModel.Structure;

namespace App.Actions
{
	/// <summary>
	/// The first of the geometry's two member lists: its real members.
	/// </summary>
	internal static class InstanceHolder0942
	{
		internal static IList<IDesignMemberInSubStructure> Invoke(ISubStructureGeometry geometry) => geometry.RealMembers;
	}
}
