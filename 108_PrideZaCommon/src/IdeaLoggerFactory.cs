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

	/// <summary>The logger that gathers the lines of a whole job under its name (115's token refresh handler).</summary>
	public static IIdeaLogger CreateAggregate(string name, LoggerCreationOptions options) => IdeaDiagnostics.GetLogger(name, options);

	/// <summary>The logger named after the type's full name (115's Windows credential storage).</summary>
	public static IIdeaLogger CreateLogger(System.Type type, LoggerCreationOptions options) => IdeaDiagnostics.GetLogger(type.FullName, options);
}
