using CI.Common;

namespace ValroTra
{
	/// <summary>A holder of the project service: The values that the session shares by number (the licence's among them).</summary>
	internal static class PluginEventArgs
	{
		public static DE ToggleVector()
		{
			return DE.Instance;
		}
	}
}
