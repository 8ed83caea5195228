using PrideZa.Store.Services;

namespace ValroTra
{
	/// <summary>A holder of the project service: Whether the service has changes to save.</summary>
	internal static class AssemblyQueueImageEventArgs
	{
		public static bool ToggleVector(IProjectService service)
		{
			return service.IsDirty();
		}
	}
}
