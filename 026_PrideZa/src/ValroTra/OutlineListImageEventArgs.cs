using PrideZa.Diagnostics;

namespace ValroTra
{
	/// <summary>A holder of the project service: A new logger of the project's telemetry events.</summary>
	internal static class OutlineListImageEventArgs
	{
		public static ProjectTelemetryLogger ToggleVector(IIdeaLogger logger)
		{
			return new ProjectTelemetryLogger(logger);
		}
	}
}
