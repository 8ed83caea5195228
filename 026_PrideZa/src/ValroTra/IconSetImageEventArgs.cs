using PrideZa;

namespace ValroTra
{
	/// <summary>A holder of the project service: The folder of the project's saved connections.</summary>
	internal static class IconSetImageEventArgs
	{
		public static string ToggleVector(ProjectLocationInfo location)
		{
			return location.ConnectionsDir;
		}
	}
}
