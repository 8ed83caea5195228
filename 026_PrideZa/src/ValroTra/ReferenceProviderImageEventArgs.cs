using PrideZa;

namespace ValroTra
{
	/// <summary>A holder of the project service: Sets the source application's name of the new project's settings.</summary>
	internal static class ReferenceProviderImageEventArgs
	{
		public static void ToggleVector(ProjectSettings settings, string sourceAppName)
		{
			settings.SourceAppName = sourceAppName;
		}
	}
}
