using PrideZa.Diagnostics;

namespace Holders
{
    /// <summary>Holder of the slab modeler's App: an event written to the program's log.</summary>
    internal static class LogHolder
    {
        internal static void Invoke(IIdeaLogger logger, IdeaEvent ideaEvent, string screenName, string screenClass)
        {
            logger.LogEvent(ideaEvent, screenName, screenClass);
        }
    }
}
