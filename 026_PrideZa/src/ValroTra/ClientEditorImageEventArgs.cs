using PrideZa.Diagnostics;

namespace ValroTra
{
	/// <summary>A holder of the project service: Reports a project started in the program itself.</summary>
	internal static class ClientEditorImageEventArgs
	{
		public static void ToggleVector(IProjItemTelemetryReporter reporter, string itemId, ProjectType projectType, string designCode)
		{
			reporter.NewProgramStartEvent(itemId, projectType, designCode);
		}
	}
}
