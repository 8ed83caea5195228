using System;

namespace ValroTra
{
	/// <summary>A holder of the project service: Tells the collector that the object needs no finalizing.</summary>
	internal static class NetworkStack
	{
		public static void ToggleVector(object value)
		{
			GC.SuppressFinalize(value);
		}
	}
}
