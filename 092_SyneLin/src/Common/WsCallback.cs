namespace SyneLin.Common
{
    /// <summary>
    /// The solver pipes' reports to the plug-in through its <see cref="IWsCallback"/>: a
    /// percentage (NaN when only the text changes) and the status text.
    /// </summary>
    public static class WsCallback
    {
        /// <summary>Reports the status text and progress to the plug-in.</summary>
        public static void PluginMessages(this IWsCallback wsCallBack, double percent, string message)
        {
            wsCallBack?.RaiseProgress(percent, message);
        }

        /// <summary>Writes the status text into the plug-in's progress log: the same report.</summary>
        public static void UpdateLog(IWsCallback wsCallBack, double percent, string message)
        {
            PluginMessages(wsCallBack, percent, message);
        }
    }
}
