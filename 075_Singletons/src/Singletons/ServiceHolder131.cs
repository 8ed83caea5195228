namespace Singletons
{
	/// <summary>Holder of 075's start-up program: sets the controller's working directory.</summary>
	internal static class ServiceHolder131
	{
		internal static void Invoke(GALVENO.StartupApp.MainViewController controller, string directory)
		{
			controller.SetWorkingDir(directory);
		}
	}
}
