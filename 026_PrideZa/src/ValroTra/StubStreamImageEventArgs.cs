using System.IO;
using PrideZa.Diagnostics;

namespace ValroTra
{
	/// <summary>A holder of the project service: Opens the project items' telemetry file.</summary>
	internal static class StubStreamImageEventArgs
	{
		public static ProjItemsTelemetryStorage ToggleVector(FileInfo file)
		{
			return ProjItemsTelemetryStorage.Open(file);
		}
	}
}
