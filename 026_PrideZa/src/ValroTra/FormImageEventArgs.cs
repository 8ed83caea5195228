using CI.ProjectData;

namespace ValroTra
{
	/// <summary>A holder of the project service: Sets the other switch of the Eurocode project data (FatigueCheck or FatigueAnnexNN).</summary>
	internal static class FormImageEventArgs
	{
		// What it stands for is in no file (which of the two switches it sets can't be told): nothing is set.
		public static void ToggleVector(IProjectDataEc projectData, bool value)
		{
		}
	}
}
