using System.Reflection;

namespace ValroTra
{
	/// <summary>A holder of the error reporter's layout: The name of an assembly.</summary>
	internal static class CommandLoader
	{
		public static AssemblyName ToggleVector(Assembly assembly)
		{
			return assembly.GetName();
		}
	}
}
