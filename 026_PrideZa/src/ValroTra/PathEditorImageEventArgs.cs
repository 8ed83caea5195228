using PrideZa.Diagnostics;

namespace ValroTra
{
	/// <summary>A holder of the project service: A new reporter of the project items' telemetry.</summary>
	internal static class PathEditorImageEventArgs
	{
		public static IProjItemTelemetryReporter ToggleVector(ProjItemsTelemetryStorage storage, ProjectTelemetryLogger logger)
		{
			return new ProjItemTelemetryReporter(storage, logger);
		}
	}
}
