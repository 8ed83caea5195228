namespace PrideZa.Diagnostics
{
    /// <summary>
    /// <see cref="IdeaDiagnostics.GetLogger"/> under the name that 158's main window gives it.
    /// </summary>
    public static class LoggerCreator
    {
        public static IIdeaLogger CreateLogger(string name) => IdeaDiagnostics.GetLogger(name);

        /// <summary>The logger named after <typeparamref name="T"/>'s full name, asked for as <paramref name="options"/> says (051's ProjectService).</summary>
        public static IIdeaLogger Create<T>(LoggerCreationOptions options) => IdeaDiagnostics.GetLogger(typeof(T).FullName, options);

        /// <summary>The logger of a category (<see cref="LogCategories"/>), asked for as <paramref name="options"/> says (020's calculation creator).</summary>
        public static IIdeaLogger GetLogger(string category, LoggerCreationOptions options) => IdeaDiagnostics.GetLogger(category, options);
    }
}
