using System.Diagnostics;

namespace PlugIn.ConcreteService
{
    /// <summary>
    /// Static class that provides data for services
    /// </summary>
    static internal class NodeProvider
    {
        [DebuggerStepThrough, DebuggerNonUserCode]
        internal static string CleanAspect()
        {
            // Always returns an empty string.
            return string.Empty;
        }

        [DebuggerStepThrough, DebuggerNonUserCode]
        internal static int SelectOptions()
        {
            // Always returns -1.
            return -1;
        }
    }
}
