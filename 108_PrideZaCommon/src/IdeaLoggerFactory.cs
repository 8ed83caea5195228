using PrideZa.Diagnostics;

namespace PrideZa.Common;

/// <summary>
/// <see cref="IdeaDiagnostics.GetLogger"/> under the name that 089's section view model gives it.
/// </summary>
public static class IdeaLoggerFactory
{
	public static IIdeaLogger CreateNLogger(string name, LoggerCreationOptions options) => IdeaDiagnostics.GetLogger(name, options);
}
