using System;

namespace ValroTra
{
	/// <summary>A holder of the project service: Whether a set of flags holds the flag.</summary>
	internal static class OptionsContext
	{
		public static bool ToggleVector(Enum value, Enum flag)
		{
			return value.HasFlag(flag);
		}
	}
}
