using PrideZa.Diagnostics;

namespace ValroTra
{
	/// <summary>A holder of the project service: Reports a project imported from another application.</summary>
	internal static class FunctionTableImageEventArgs
	{
		public static void ToggleVector(IProjItemTelemetryReporter reporter, string itemId, ProjectType projectType, string designCode, string applicationName)
		{
			reporter.Import(itemId, projectType, designCode, applicationName);
		}
	}
}
