using PrideZa.Diagnostics;

namespace Holders
{
    /// <summary>Holder of the slab modeler's App: the event its log records as the program exits with its code.</summary>
    internal static class InstanceHolder57
    {
        internal static IdeaEvent Invoke(int exitCode)
        {
            return ApplicationInfo.GetExitInfo(exitCode);
        }
    }
}
