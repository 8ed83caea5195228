namespace Singletons
{
	/// <summary>Holder of 075's start-up program: whether a project is open and no command runs.</summary>
	internal static class InstanceHolder085
	{
		internal static bool Invoke(GALVENO.StartupApp.MainViewController controller)
		{
			return controller.CanCloseProject(null);
		}
	}
}
