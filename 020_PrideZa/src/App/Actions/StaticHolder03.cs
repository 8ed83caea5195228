using System.Collections.Generic;
using GALVENO.StructModel.Structure;

namespace App.Actions
{
	/// <summary>
	/// The second of the geometry's two member lists: its theoretical members.
	/// </summary>
	internal static class StaticHolder03
	{
		internal static IList<IDesignMemberInSubStructure> Invoke(ISubStructureGeometry geometry) => geometry.TheoreticalMembers;
	}
}
