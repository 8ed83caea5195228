using System;

namespace ValroTra
{
	/// <summary>A holder of the project service: The type of a type handle.</summary>
	internal static class CommandStream
	{
		public static Type ToggleVector(RuntimeTypeHandle handle)
		{
			return Type.GetTypeFromHandle(handle);
		}
	}
}
