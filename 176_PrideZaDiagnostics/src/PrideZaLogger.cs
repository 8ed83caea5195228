namespace PrideZa.Diagnostics
{
    using System;

    /// <summary>
    /// <see cref="IdeaDiagnostics.GetLogger"/> under the name that 026's report view gives it: the
    /// logger named after the type's full name.
    /// </summary>
    public static class PrideZaLogger
    {
        public static IIdeaLogger GetLogger(Type type) => IdeaDiagnostics.GetLogger(type?.FullName);
    }
}
