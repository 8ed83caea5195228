namespace Singletons
{
	/// <summary>Holder of 075's start-up program: sets a result's status.</summary>
	internal static class InstanceHolder0932
	{
		internal static void Invoke(CommandResult result, CommandResult.ResultStatus status)
		{
			result.OpenningResult = status;
		}
	}
}
