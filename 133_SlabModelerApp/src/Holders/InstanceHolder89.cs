using PrideZa.Diagnostics;

namespace Holders
{
    /// <summary>Holder of the slab modeler's App: the program's logger.</summary>
    internal static class InstanceHolder89
    {
        internal static IIdeaLogger Invoke(string name, LoggerCreationOptions options)
        {
            return IdeaDiagnostics.GetLogger(name, options);
        }
    }
}
