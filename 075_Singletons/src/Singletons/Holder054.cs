namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the project's file.</summary>
	internal static partial class Holder054
	{
		internal static string Invoke(GALVENO.StartupApp.MainViewController controller)
		{
			return controller.ProjectPathName;
		}
	}
}
