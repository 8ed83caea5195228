using PrideZa;

namespace ValroTra
{
	/// <summary>A holder of the project service: A new project location.</summary>
	internal static class EditorLayoutImageEventArgs
	{
		public static ProjectLocationInfo ToggleVector()
		{
			return new ProjectLocationInfo();
		}
	}
}
