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
    }
}
