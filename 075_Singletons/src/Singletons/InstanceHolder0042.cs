namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the export's delegate cache.</summary>
	internal static class InstanceHolder0042
	{
		internal static ExportModelCommand.DelegateCache Invoke()
		{
			return new ExportModelCommand.DelegateCache();
		}
	}
}
