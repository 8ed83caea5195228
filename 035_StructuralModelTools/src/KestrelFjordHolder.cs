using CI.Geometry3D;

namespace StructuralModelTools
{
	/// <summary>A holder of the structural model operations' delegate cache and filters (StructuralModelOperations.20): the line a point lies on.</summary>
	internal static class KestrelFjordHolder
	{
		internal static IPolyLine3D c4b4a9b57e2cf43911d0d352e2916ab93(IPointOnLine point)
		{
			return point?.PolyLine;
		}
	}
}
