using PrideZa.Diagnostics;

namespace Licensing
{
	/// <summary>
	/// Gives the named logger.
	/// </summary>
	internal static class SingletonHolder098
	{
		internal static IIdeaLogger Invoke(string name, LoggerCreationOptions options)
		{
			return IdeaDiagnostics.GetLogger(name, options);
		}
	}
}
