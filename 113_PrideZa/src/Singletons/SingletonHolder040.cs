namespace Singletons
{
	/// <summary>Holder of 113's structure analysis operations: the enumerator of the segments' points.</summary>
	internal static class SingletonHolder040
	{
		internal static System.Collections.Generic.IEnumerator<CI.Geometry3D.IPoint3D> Invoke(System.Collections.Generic.IEnumerable<CI.Geometry3D.IPoint3D> points)
		{
			return points.GetEnumerator();
		}
	}
}
