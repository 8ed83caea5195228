namespace Singletons
{
	/// <summary>Holder of 075's start-up program: creates a type of an assembly by its name.</summary>
	internal static class c28f129cb6d35ba40149a82af0254178c
	{
		internal static object c4b4a9b57e2cf43911d0d352e2916ab93(System.Reflection.Assembly assembly, string typeName, bool ignoreCase)
		{
			return assembly.CreateInstance(typeName, ignoreCase);
		}
	}
}
