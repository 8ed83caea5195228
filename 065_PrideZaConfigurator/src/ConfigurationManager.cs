using PrideZa.Diagnostics;

namespace PrideZa.Configurator
{
	/// <summary>
	/// Sets up the checkbot's application logger, as its App asks for it once the log is open:
	/// the named logger that <see cref="IdeaDiagnostics.GetLogger"/> gives.
	/// </summary>
	public static class ConfigurationManager
	{
		public static IIdeaLogger Configure(string name, LoggerCreationOptions options) => IdeaDiagnostics.GetLogger(name, options);
	}
}
