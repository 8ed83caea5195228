namespace Singletons
{
	/// <summary>Holder of 075's start-up program: sets the project's file.</summary>
	internal static class StaticHolder020
	{
		internal static void Invoke(GALVENO.StartupApp.MainViewController controller, string pathName)
		{
			controller.ProjectPathName = pathName;
		}
	}
}
