namespace PrideZa.Diagnostics
{
    using System;

    /// <summary>
    /// A named logger. Each call writes one line (time, level, logger name, message, exception)
    /// to the log that <see cref="IdeaDiagnostics"/> set up. The arguments after the message are
    /// the exception that is logged with it, and the values of the message's placeholders
    /// ("{Name}" or "{0}"), in their order.
    /// </summary>
    public interface IIdeaLogger
    {
        /// <summary>
        /// Whether debug lines are written; the log keeps every level.
        /// </summary>
        bool IsDebugEnabled { get; }

        /// <summary>
        /// Whether trace lines are written; the log keeps every level.
        /// </summary>
        bool IsTraceEnabled { get; }

        void LogTrace(string message, params object[] args);

        void LogDebug(string message, params object[] args);

        void LogInformation(string message, params object[] args);

        void LogWarning(string message, params object[] args);

        void LogError(string message, params object[] args);

        /// <summary>
        /// Logs the exception as an error, with its message as the line's message.
        /// </summary>
        void LogError(Exception exception);

        void LogCritical(string message, params object[] args);

        // The names that the programs' own lines give these calls: each is the call it names above.

        /// <summary>As <see cref="LogTrace"/>.</summary>
        void Trace(string message, params object[] args);

        /// <summary>As <see cref="LogTrace"/>.</summary>
        void Verbose(string message, params object[] args);

        /// <summary>As <see cref="LogDebug"/>.</summary>
        void Debug(string message, params object[] args);

        /// <summary>As <see cref="LogInformation"/>.</summary>
        void Info(string message, params object[] args);

        /// <summary>As <see cref="LogInformation"/>.</summary>
        void LogInfo(string message, params object[] args);

        /// <summary>As <see cref="LogWarning"/>.</summary>
        void Warn(string message, params object[] args);

        /// <summary>As <see cref="LogWarning"/>.</summary>
        void Warning(string message, params object[] args);

        /// <summary>As <see cref="LogError(string, object[])"/>.</summary>
        void Error(string message, params object[] args);

        /// <summary>As <see cref="LogError(string, object[])"/>.</summary>
        void Exception(string message, params object[] args);

        /// <summary>As <see cref="LogInformation"/>.</summary>
        void Information(string message, params object[] args);

        /// <summary>As <see cref="LogInformation"/>.</summary>
        void Message(string message, params object[] args);

        /// <summary>As <see cref="LogInformation"/>.</summary>
        void LogMessage(string message, params object[] args);

        /// <summary>As <see cref="LogError(string, object[])"/>.</summary>
        void ErrorWithEvent(string message, params object[] args);

        /// <summary>As <see cref="LogError(string, object[])"/>.</summary>
        void LogThrown(string message, params object[] args);

        /// <summary>As <see cref="LogInformation"/>.</summary>
        void WriteLine(string message, params object[] args);

        /// <summary>As <see cref="LogCritical"/>.</summary>
        void UnhandledException(string message, params object[] args);

        /// <summary>As <see cref="LogError(string, object[])"/>, the exception given first.</summary>
        void Error(Exception exception, string message, params object[] args);

        /// <summary>As <see cref="LogEventInformation"/>.</summary>
        void Info(IdeaEvent ideaEvent);

        /// <summary>As <see cref="LogEventInformation"/>.</summary>
        void LogEvent(IdeaEvent ideaEvent, string screenName = null, string screenClass = null);

        /// <summary>As <see cref="LogEventInformation"/>.</summary>
        void LogInformation(IdeaEvent ideaEvent, string screenName = null, string screenClass = null);

        /// <summary>
        /// Logs what the user or the program did, with the screen it happened on where one is given.
        /// </summary>
        void LogEventInformation(IdeaEvent ideaEvent, string screenName = null, string screenClass = null);

        /// <summary>
        /// Writes a trace line as the method starts and another, with the time it took, when the
        /// returned scope is disposed.
        /// </summary>
        IDisposable StartMethod(string methodName);

        /// <summary>
        /// Logs that the user was shown the named screen or dialog.
        /// </summary>
        void LogScreenViewInformation(string screenName);
    }
}
