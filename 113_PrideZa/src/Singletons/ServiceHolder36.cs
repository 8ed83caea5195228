namespace Singletons
{
	/// <summary>Holder of 113's structure analysis operations: the point an enumerator stands at.</summary>
	internal static class ServiceHolder36
	{
		internal static CI.Geometry3D.IPoint3D Invoke(System.Collections.Generic.IEnumerator<CI.Geometry3D.IPoint3D> enumerator)
		{
			return enumerator.Current;
		}
	}
}
