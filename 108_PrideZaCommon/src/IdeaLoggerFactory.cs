using PrideZa.Diagnostics;

namespace PrideZa.Common;

/// <summary>
/// <see cref="IdeaDiagnostics.GetLogger"/> under the names that 089's section view model and 035's objects factory give it.
/// </summary>
public static class IdeaLoggerFactory
{
	public static IIdeaLogger CreateNLogger(string name, LoggerCreationOptions options) => IdeaDiagnostics.GetLogger(name, options);

	/// <summary>The logger of the name (035's objects factory names its own).</summary>
	public static IIdeaLogger CreateLogger(string name) => IdeaDiagnostics.GetLogger(name);
}
