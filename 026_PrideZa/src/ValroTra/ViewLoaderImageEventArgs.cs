using PrideZa;

namespace ValroTra
{
	/// <summary>A holder of the project service: The project's file of library entities.</summary>
	internal static class ViewLoaderImageEventArgs
	{
		public static string ToggleVector(ProjectLocationInfo location)
		{
			return location.ProjectCssFile;
		}
	}
}
