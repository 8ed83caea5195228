namespace Singletons
{
	/// <summary>Holder of 075's start-up program: a warning in the log.</summary>
	internal static partial class StaticHolder117
	{
		internal static void Invoke(PrideZa.Diagnostics.IIdeaLogger logger, string message, object[] args)
		{
			logger.LogWarning(message, args);
		}
	}
}
