namespace Singletons
{
	/// <summary>Holder of 075's start-up program: saves the project as the given file.</summary>
	internal static class Holder078
	{
		internal static void Invoke(GALVENO.StartupApp.MainViewController controller, string pathName, bool addToRecentFiles)
		{
			controller.SaveAsProject(pathName, addToRecentFiles);
		}
	}
}
