using PrideZa.Diagnostics;

namespace ValroTra
{
	/// <summary>A holder of the project service: Writes a debug line to the log.</summary>
	internal static class ConditionResolver
	{
		public static void ToggleVector(IIdeaLogger logger, string message, object[] args)
		{
			logger.LogDebug(message, args);
		}
	}
}
