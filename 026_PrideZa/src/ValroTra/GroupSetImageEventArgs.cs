using PrideZa;

namespace ValroTra
{
	/// <summary>A holder of the project service: New settings of a project.</summary>
	internal static class GroupSetImageEventArgs
	{
		public static ProjectSettings ToggleVector()
		{
			return new ProjectSettings();
		}
	}
}
