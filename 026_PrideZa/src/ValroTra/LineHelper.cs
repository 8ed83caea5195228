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
	}
}
