namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the controller's working directory.</summary>
	internal static class InstanceHolder0112
	{
		internal static string Invoke(GALVENO.StartupApp.MainViewController controller)
		{
			return controller.GetWorkingDir();
		}
	}
}
