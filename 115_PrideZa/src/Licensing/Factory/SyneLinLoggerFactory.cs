namespace Licensing.Factory
{
    using PrideZa.Diagnostics;

    /// <summary>
    /// The licence handling's own logger, as 115's error responses ask for it.
    /// </summary>
    internal static class SyneLinLoggerFactory
    {
        /// <summary>
        /// The logger named after the full name of the type whose code calls this (the class whose
        /// field it sets), as <see cref="IdeaLogger.GetLogger()"/> names it; like every logger here,
        /// it never throws from its own calls.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static IIdeaLogger CreateSilent() => IdeaDiagnostics.GetLogger(new System.Diagnostics.StackFrame(1, false).GetMethod()?.DeclaringType?.FullName);
    }
}
