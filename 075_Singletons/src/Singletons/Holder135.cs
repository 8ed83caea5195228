namespace Singletons
{
	/// <summary>Holder of 075's start-up program: whether the project has unsaved changes.</summary>
	internal static class Holder135
	{
		internal static bool Invoke(GALVENO.StartupApp.MainViewController controller)
		{
			return controller.IsProjectModified;
		}
	}
}
