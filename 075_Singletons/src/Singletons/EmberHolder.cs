namespace Singletons
{
	/// <summary>Holder of 075's start-up program: saves the project in place.</summary>
	internal static class EmberHolder
	{
		internal static void Invoke(GALVENO.StartupApp.MainViewController controller, object sender, object args)
		{
			controller.SaveProject();
		}
	}
}
