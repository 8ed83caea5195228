using CI.Geometry3D;
using GALVENO.StructModel.Loading;

namespace StructuralModelTools
{
	/// <summary>A holder of the structural model operations' delegate cache and filters (StructuralModelOperations.DelegateCache): the line of a line load.</summary>
	internal static class InstanceHolder1343
	{
		internal static IPolyLine3D Invoke(ILoadOnLine load)
		{
			return load.GeometryPolyLine;
		}
	}
}
