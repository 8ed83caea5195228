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

        public void LogDebug(string message, Exception ex = null) => ideaLogger.LogDebug(message, ex);

        public void LogInformation(string message, Exception ex = null) => ideaLogger.LogInformation(message, ex);

        public void LogWarning(string message, Exception ex = null) => ideaLogger.LogWarning(message, ex);

        public void LogError(string message, Exception ex = null) => ideaLogger.LogError(message, ex);

        public void LogTrace(string message, Exception ex = null) => ideaLogger.LogTrace(message, ex);
    }
}
