using CI.Geometry3D;
using GALVENO.StructModel.Structure;

namespace StructuralModelTools
{
	/// <summary>A holder of the structural model operations' delegate cache and filters (StructuralModelOperations.DelegateCache): the line of a member.</summary>
	internal static class SingletonHolder0194
	{
		internal static IPolyLine3D Invoke(IMember1D member)
		{
			return member.Geometry;
		}
	}
}
