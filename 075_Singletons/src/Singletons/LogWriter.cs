namespace Singletons
{
	/// <summary>Holder of 075's start-up program: an error in the log, with its exception.</summary>
	internal static class LogWriter
	{
		internal static void Invoke(PrideZa.Diagnostics.IIdeaLogger logger, string message, System.Exception exception, object[] args)
		{
			logger.Error(exception, message, args);
		}
	}
}
