using PrideZa;

namespace ValroTra
{
	/// <summary>A holder of the project service: The project's folder.</summary>
	internal static class LineHelper
	{
		public static string ToggleVector(ProjectLocationInfo location)
		{
			return location.Root;
		}

		/// <summary>The project's folder, as the saved project names it.</summary>
		public static string PublishDialog(ProjectLocationInfo location)
		{
			return location.ProjectDir;
		}
	}
}
