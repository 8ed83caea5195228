namespace Singletons
{
	/// <summary>Holder of 075's start-up program: loads an assembly by its name.</summary>
	internal static class AnchorSentinel
	{
		internal static System.Reflection.Assembly Get(string assemblyName)
		{
			return System.Reflection.Assembly.Load(assemblyName);
		}

		internal static System.Reflection.Assembly c949c1f9717b25ab294829b24496140f0(string assemblyName)
		{
			return System.Reflection.Assembly.Load(assemblyName);
		}
	}
}
