namespace PrideZa.Diagnostics
{
    /// <summary>
    /// <see cref="IdeaDiagnostics.GetLogger"/> under the name that 115's Windows seat storage gives it.
    /// </summary>
    public static class IdeaLogManager
    {
        public static IIdeaLogger GetLogger(string name, LoggerCreationOptions options = LoggerCreationOptions.None) => IdeaDiagnostics.GetLogger(name, options);

        /// <summary>
        /// The logger named after the type's full name, of a group of messages: every logger writes to
        /// the one log of the process, so the logger is the one of that name (051's member module).
        /// </summary>
        public static IIdeaLogger GetLogger(System.Type type, IdeaMessageGroup group) => IdeaDiagnostics.GetLogger(type.FullName);
    }
}
