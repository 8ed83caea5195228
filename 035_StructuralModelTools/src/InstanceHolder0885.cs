using CI.Geometry3D;

namespace StructuralModelTools
{
	/// <summary>A holder of the structural model operations' delegate cache and filters (StructuralModelOperations.DelegateCache): the relative position of a point on its line.</summary>
	internal static class InstanceHolder0885
	{
		internal static double Invoke(IPointOnLine point)
		{
			return point.RelativePositionFromStart;
		}
	}
}
