using PrideZa.Diagnostics;

namespace Licensing
{
	/// <summary>
	/// Writes a warning to the log.
	/// </summary>
	internal static class SingletonHolder0032
	{
		internal static void Execute(IIdeaLogger logger, string message, object[] args)
		{
			logger.LogWarning(message, args);
		}
	}
}
