using CI.Geometry3D;

namespace StructuralModelTools
{
	/// <summary>A holder of the structural model operations' delegate cache and filters (StructuralModelOperations.DelegateCache): the line a point lies on.</summary>
	internal static class KestrelFjordHolder
	{
		internal static IPolyLine3D Invoke(IPointOnLine point)
		{
			return point?.PolyLine;
		}
	}
}
