using System.Diagnostics;

namespace PlugIn.ConcreteService
{
    /// <summary>
    /// Static class that provides data for services
    /// </summary>
    internal static class BuilderHelper
    {
        [DebuggerNonUserCode, DebuggerStepThrough]
        internal static string CleanAspect() { return string.Empty; }
    }
}
