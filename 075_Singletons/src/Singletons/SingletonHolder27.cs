namespace Singletons
{
	/// <summary>Holder of 075's start-up program: saves the project to a file the user picks (false when cancelled).</summary>
	internal static class SingletonHolder27
	{
		internal static bool Invoke(GALVENO.StartupApp.MainViewController controller)
		{
			return controller.SaveAsProject();
		}
	}
}
