namespace Singletons
{
	/// <summary>Holder of 113's structure analysis operations: the point a support stands in.</summary>
	internal static partial class SingletonHolder104
	{
		internal static CI.Geometry3D.IPoint3D Invoke(GALVENO.StructModel.Structure.IPointSupportNode support)
		{
			return support.GeoPoint;
		}
	}
}
