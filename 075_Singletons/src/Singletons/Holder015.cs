namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the controller's working directory, and whether the new model's folder dialog offers a new folder.</summary>
	internal static class Holder015
	{
		internal static string Invoke(GALVENO.StartupApp.MainViewController controller)
		{
			return controller.GetWorkingDir();
		}

		internal static bool OffersNewFolder(GALVENO.StartupApp.MainViewController controller)
		{
			// What it stands for is in no file: it gives its type's default.
			return false;
		}
	}
}
