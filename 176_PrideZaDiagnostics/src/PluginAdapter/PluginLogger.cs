namespace PrideZa.Diagnostics.PluginAdapter
{
    using System;

    /// <summary>
    /// Hands a program's <see cref="IIdeaLogger"/> to the BIM plug-in hosting, which logs through it.
    /// </summary>
    public class PluginLogger : PrideZa.Plugin.IPluginLogger
    {
        private readonly IIdeaLogger ideaLogger;

        public PluginLogger(IIdeaLogger ideaLogger)
        {
            this.ideaLogger = ideaLogger;
        }

        public void LogDebug(string message, Exception ex = null) => ideaLogger.LogDebug(message, Args(ex));

        public void LogInformation(string message, Exception ex = null) => ideaLogger.LogInformation(message, Args(ex));

        public void LogWarning(string message, Exception ex = null) => ideaLogger.LogWarning(message, Args(ex));

        public void LogError(string message, Exception ex = null) => ideaLogger.LogError(message, Args(ex));

        public void LogTrace(string message, Exception ex = null) => ideaLogger.LogTrace(message, Args(ex));

        // A line without an exception hands on no value: a null value would fill the first {...}
        // of the plug-in's own text (an id, a GUID in braces) with nothing.
        private static object[] Args(Exception ex) => ex == null ? new object[0] : new object[] { ex };
    }
}
