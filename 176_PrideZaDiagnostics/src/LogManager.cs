namespace PrideZa.Diagnostics
{
    /// <summary>
    /// <see cref="IdeaDiagnostics.GetLogger"/> under the name that 051's member automation and
    /// 089's process helper give it.
    /// </summary>
    public static class LogManager
    {
        public static IIdeaLogger GetLogger(string name, LoggerCreationOptions options = LoggerCreationOptions.None) => IdeaDiagnostics.GetLogger(name, options);

        /// <summary>
        /// The logger named after the type's full name (115's periodic task runner and requested features storage).
        /// </summary>
        public static IIdeaLogger GetLogger(System.Type type, LoggerCreationOptions options) => IdeaDiagnostics.GetLogger(type.FullName, options);

        /// <summary>
        /// As <see cref="GetLogger(string, LoggerCreationOptions)"/> (115's seat licence client).
        /// </summary>
        public static IIdeaLogger CreateLogger(string name, LoggerCreationOptions options) => IdeaDiagnostics.GetLogger(name, options);
    }
}
