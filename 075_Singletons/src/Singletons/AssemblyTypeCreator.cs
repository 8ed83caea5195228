namespace Singletons
{
	/// <summary>Holder of 075's start-up program: creates a type of an assembly by its name.</summary>
	internal static class AssemblyTypeCreator
	{
		internal static object Invoke(System.Reflection.Assembly assembly, string typeName, bool ignoreCase)
		{
			return assembly.CreateInstance(typeName, ignoreCase);
		}
	}
}
