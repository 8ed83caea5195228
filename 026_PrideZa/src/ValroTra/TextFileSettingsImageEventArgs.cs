using SyneLin;

namespace ValroTra
{
	/// <summary>A holder of the project service: Saves the project.</summary>
	internal static class TextFileSettingsImageEventArgs
	{
		public static void ToggleVector(IIdeaProject project)
		{
			project.Save();
		}
	}
}
