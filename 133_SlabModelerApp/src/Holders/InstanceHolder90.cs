using PrideZa.Diagnostics;

namespace Holders
{
    /// <summary>Holder of the slab modeler's App: the event its log records as the program starts (the
    /// start's counterpart of <see cref="InstanceHolder57"/>, the exit's event).</summary>
    internal static class InstanceHolder90
    {
        internal static IdeaEvent Invoke()
        {
            return ApplicationInfo.GetStartupInfo();
        }
    }
}
