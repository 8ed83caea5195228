using System;

namespace ValroTra
{
	/// <summary>A holder of the project service: Finds a type by its assembly-qualified name.</summary>
	internal static class ProcessEditor
	{
		public static Type ToggleVector(string typeName)
		{
			return Type.GetType(typeName);
		}
	}
}
