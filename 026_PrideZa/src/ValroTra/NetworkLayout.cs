using System;

namespace ValroTra
{
	/// <summary>A holder of the project service: The run-time type of an object.</summary>
	internal static class NetworkLayout
	{
		public static Type ToggleVector(object value)
		{
			return value.GetType();
		}
	}
}
