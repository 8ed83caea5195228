namespace Singletons
{
	/// <summary>Holder of 075's start-up program: an information in the log.</summary>
	internal static class InstanceHolder0432
	{
		internal static void Invoke(PrideZa.Diagnostics.IIdeaLogger logger, string message, object[] args)
		{
			logger.LogInformation(message, args);
		}

		internal static void c4b4a9b57e2cf43911d0d352e2916ab93(PrideZa.Diagnostics.IIdeaLogger logger, string message, object[] args)
		{
			logger.LogInformation(message, args);
		}
	}
}
