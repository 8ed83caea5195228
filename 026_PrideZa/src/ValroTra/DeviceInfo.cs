using PrideZa.Diagnostics;

namespace ValroTra
{
	/// <summary>A holder of the project service: Gives the named logger.</summary>
	internal static class DeviceInfo
	{
		public static IIdeaLogger ToggleVector(string name, LoggerCreationOptions options)
		{
			return IdeaDiagnostics.GetLogger(name, options);
		}
	}
}
