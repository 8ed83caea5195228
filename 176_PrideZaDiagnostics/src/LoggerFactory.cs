namespace PrideZa.Diagnostics
{
    using System;

    /// <summary>
    /// The names that the programs' own lines give <see cref="IdeaDiagnostics.GetLogger"/>: each
    /// hands the named logger on as it gives it.
    /// </summary>
    public static class LoggerFactory
    {
        public static IIdeaLogger CreateLogger(string name, LoggerCreationOptions options = LoggerCreationOptions.None) => IdeaDiagnostics.GetLogger(name, options);

        public static IIdeaLogger Create(string name) => IdeaDiagnostics.GetLogger(name);

        /// <summary>
        /// The logger named after the type's full name.
        /// </summary>
        public static IIdeaLogger CreateLogger(Type type) => IdeaDiagnostics.GetLogger(type.FullName);

        /// <summary>
        /// The logger named after <typeparamref name="T"/>'s full name.
        /// </summary>
        public static IIdeaLogger GetLogger<T>() => IdeaDiagnostics.GetLogger(typeof(T).FullName);

        /// <summary>
        /// The logger named after the type's full name, asked for as <paramref name="options"/> says.
        /// </summary>
        public static IIdeaLogger Create(Type type, LoggerCreationOptions options) => IdeaDiagnostics.GetLogger(type.FullName, options);

        /// <summary>
        /// The named logger of a category (<see cref="LoggerCategoryNames"/>): every logger writes to
        /// the one log of the process, so the logger is the one of that name.
        /// </summary>
        public static IIdeaLogger GetLogger(string category, string name) => IdeaDiagnostics.GetLogger(name);

        /// <summary>
        /// The named logger, asked for as <paramref name="options"/> says (020's SMemberReducers).
        /// </summary>
        public static IIdeaLogger GetLogger(string name, LoggerCreationOptions options) => IdeaDiagnostics.GetLogger(name, options);

        /// <summary>
        /// The named logger of the default log, as <see cref="CreateLogger(string, LoggerCreationOptions)"/>.
        /// </summary>
        public static IIdeaLogger GetDefault(string name, LoggerCreationOptions options) => IdeaDiagnostics.GetLogger(name, options);
    }
}
