namespace Singletons
{
	/// <summary>Holder of 075's start-up program: an information in the log.</summary>
	internal static class InstanceHolder0432
	{
		internal static void Invoke(PrideZa.Diagnostics.IIdeaLogger logger, string message, object[] args)
		{
			logger.LogInformation(message, args);
		}
	}
}
