using System;
using CI.Geometry3D;

namespace StructuralModelTools
{
	/// <summary>A holder of the structural model operations' delegate cache and filters (StructuralModelOperations.DelegateCache): whether two points coincide within a tolerance.</summary>
	internal static class InstanceHolder0232
	{
		internal static bool Invoke(IPoint3D point, IPoint3D other, double tolerance)
		{
			return Math.Abs(point.X - other.X) < tolerance && Math.Abs(point.Y - other.Y) < tolerance && Math.Abs(point.Z - other.Z) < tolerance;
		}
	}
}
