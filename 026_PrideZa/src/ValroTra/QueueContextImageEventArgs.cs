using PrideZa;

namespace ValroTra
{
	/// <summary>A holder of the project service: Sets the source application of the new project's settings.</summary>
	internal static class QueueContextImageEventArgs
	{
		public static void ToggleVector(ProjectSettings settings, SourceAppType sourceApp)
		{
			settings.SourceApp = sourceApp;
		}
	}
}
