namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the controller's container.</summary>
	internal static class ContainerHolder
	{
		internal static Unity.IUnityContainer Invoke(GALVENO.StartupApp.MainViewController controller)
		{
			return controller.Container;
		}
	}
}
