namespace Singletons
{
	/// <summary>Holder of 075's start-up program: loads an assembly by its name.</summary>
	internal static class AnchorSentinel
	{
		internal static System.Reflection.Assembly Get(string assemblyName)
		{
			return System.Reflection.Assembly.Load(assemblyName);
		}

		internal static System.Reflection.Assembly Invoke(string assemblyName)
		{
			return System.Reflection.Assembly.Load(assemblyName);
		}
	}
}
