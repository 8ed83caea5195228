using CI.Geometry3D;
using GALVENO.StructModel.Structure;

namespace StructuralModelTools
{
	/// <summary>A holder of the structural model operations' delegate cache and filters (StructuralModelOperations.20): the line of a member.</summary>
	internal static class SingletonHolder0194
	{
		internal static IPolyLine3D c4b4a9b57e2cf43911d0d352e2916ab93(IMember1D member)
		{
			return member.Geometry;
		}
	}
}
