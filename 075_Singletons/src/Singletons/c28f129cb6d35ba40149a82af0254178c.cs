namespace Singletons
{
	/// <summary>Holder of 075's start-up program: creates a type of an assembly by its name.</summary>
	internal static class c28f129cb6d35ba40149a82af0254178c
	{
		internal static object Invoke(System.Reflection.Assembly assembly, string typeName, bool ignoreCase)
		{
			return assembly.CreateInstance(typeName, ignoreCase);
		}
	}
}
