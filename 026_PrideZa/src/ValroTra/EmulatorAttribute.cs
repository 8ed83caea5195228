using System;
using System.Reflection;

namespace ValroTra
{
	/// <summary>A holder of the error reporter's layout: The version of an assembly's name.</summary>
	internal static class EmulatorAttribute
	{
		public static Version ToggleVector(AssemblyName name)
		{
			return name.Version;
		}
	}
}
