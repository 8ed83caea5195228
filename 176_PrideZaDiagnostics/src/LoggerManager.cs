namespace PrideZa.Diagnostics
{
    /// <summary>
    /// <see cref="IdeaDiagnostics.GetLogger"/> under the name that 115's feature store and its
    /// licence client give it.
    /// </summary>
    public static class LoggerManager
    {
        public static IIdeaLogger CreateLogger(string name, LoggerCreationOptions options = LoggerCreationOptions.None) => IdeaDiagnostics.GetLogger(name, options);

        /// <summary>
        /// The logger named after <typeparamref name="T"/>'s full name.
        /// </summary>
        public static IIdeaLogger GetLogger<T>(LoggerCreationOptions options = LoggerCreationOptions.None) => IdeaDiagnostics.GetLogger(typeof(T).FullName, options);
    }
}
