namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the program's controller, which saves the project.</summary>
	internal static class SaveTargetHolder
	{
		internal static GALVENO.StartupApp.MainViewController Invoke()
		{
			return GALVENO.StartupApp.App.MainController;
		}
	}
}
