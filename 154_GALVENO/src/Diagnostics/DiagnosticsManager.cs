using PrideZa.Diagnostics;

namespace GALVENO.Diagnostics
{
    /// <summary>
    /// The logger that the GALVENO side of a program logs to, set by the program at its start (158's App).
    /// </summary>
    public static class DiagnosticsManager
    {
        public static IIdeaLogger Logger { get; private set; }

        public static void SetLogger(IIdeaLogger logger)
        {
            Logger = logger;
        }
    }
}
