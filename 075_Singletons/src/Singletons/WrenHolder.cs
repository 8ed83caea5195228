namespace Singletons
{
	/// <summary>Holder of 075's start-up program: whether the project has a file to be saved in.</summary>
	internal static class WrenHolder
	{
		internal static bool Invoke(GALVENO.StartupApp.MainViewController controller)
		{
			return !string.IsNullOrEmpty(controller.ProjectPathName);
		}
	}
}
