namespace Singletons
{
	/// <summary>Holder of 075's start-up program: sets a result's project input.</summary>
	internal static class ServiceHolder055
	{
		internal static void Invoke(CommandResult result, GALVENO.Services.Common.IServiceInputParam inputParam)
		{
			result.ServiceInputParam = inputParam;
		}
	}
}
