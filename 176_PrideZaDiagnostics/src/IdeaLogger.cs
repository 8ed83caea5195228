namespace PrideZa.Diagnostics
{
    using System;
    using System.Linq;
    using System.Text.RegularExpressions;

    /// <summary>
    /// The logger that <see cref="IdeaDiagnostics.GetLogger"/> hands out: it writes its lines
    /// through <see cref="IdeaDiagnostics.Write"/> under its own name.
    /// </summary>
    public class IdeaLogger : IIdeaLogger
    {
        private readonly bool enabled = true;

        public IdeaLogger(string name)
        {
            Name = name ?? string.Empty;
        }

        /// <summary>
        /// A logger that writes nothing, where <paramref name="enabled"/> is false
        /// (<see cref="LoggerCreationOptions.Disabled"/>).
        /// </summary>
        internal IdeaLogger(string name, bool enabled)
            : this(name)
        {
            this.enabled = enabled;
        }

        /// <summary>
        /// The named logger, as <see cref="IdeaDiagnostics.GetLogger"/> gives it: the name the
        /// programs' own lines give that call.
        /// </summary>
        public static IIdeaLogger Create(string name) => IdeaDiagnostics.GetLogger(name);

        /// <summary>
        /// As <see cref="Create"/>.
        /// </summary>
        public static IIdeaLogger Initialize(string name) => IdeaDiagnostics.GetLogger(name);

        /// <summary>
        /// The logger named after the full name of the type whose code calls this (the class whose
        /// field it sets), as <see cref="IdeaDiagnostics.GetLogger"/> gives it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static IIdeaLogger GetLogger() => IdeaDiagnostics.GetLogger(new System.Diagnostics.StackFrame(1, false).GetMethod()?.DeclaringType?.FullName);

        /// <summary>
        /// The logger of the category, named as the category is (115's request runner).
        /// </summary>
        public static IIdeaLogger GetLogger(IdeaCategory category, LoggerCreationOptions options) => IdeaDiagnostics.GetLogger(category.Name, options);

        public string Name { get; }

        public bool IsDebugEnabled => enabled;

        public bool IsTraceEnabled => enabled;

        public void LogTrace(string message, params object[] args) => Write("TRACE", message, args);

        public void LogDebug(string message, params object[] args) => Write("DEBUG", message, args);

        public void LogInformation(string message, params object[] args) => Write("INFO", message, args);

        public void LogWarning(string message, params object[] args) => Write("WARN", message, args);

        public void LogError(string message, params object[] args) => Write("ERROR", message, args);

        public void LogError(Exception exception) => Emit("ERROR", exception?.Message, exception);

        public void LogCritical(string message, params object[] args) => Write("FATAL", message, args);

        public void Trace(string message, params object[] args) => LogTrace(message, args);

        public void Verbose(string message, params object[] args) => LogTrace(message, args);

        public void Debug(string message, params object[] args) => LogDebug(message, args);

        public void Info(string message, params object[] args) => LogInformation(message, args);

        public void LogInfo(string message, params object[] args) => LogInformation(message, args);

        public void Warn(string message, params object[] args) => LogWarning(message, args);

        public void Warning(string message, params object[] args) => LogWarning(message, args);

        public void Error(string message, params object[] args) => LogError(message, args);

        public void Exception(string message, params object[] args) => LogError(message, args);

        public void Information(string message, params object[] args) => LogInformation(message, args);

        public void Message(string message, params object[] args) => LogInformation(message, args);

        public void LogMessage(string message, params object[] args) => LogInformation(message, args);

        public void ErrorWithEvent(string message, params object[] args) => LogError(message, args);

        public void LogThrown(string message, params object[] args) => LogError(message, args);

        public void WriteLine(string message, params object[] args) => LogInformation(message, args);

        public void UnhandledException(string message, params object[] args) => LogCritical(message, args);

        public void Error(Exception exception, string message, params object[] args) => LogError(message, exception == null ? args : new object[] { exception }.Concat(args ?? new object[0]).ToArray());

        public void Info(IdeaEvent ideaEvent) => LogEventInformation(ideaEvent);

        public void LogEvent(IdeaEvent ideaEvent, string screenName = null, string screenClass = null) => LogEventInformation(ideaEvent, screenName, screenClass);

        public void LogInformation(IdeaEvent ideaEvent, string screenName = null, string screenClass = null) => LogEventInformation(ideaEvent, screenName, screenClass);

        public void LogEventInformation(IdeaEvent ideaEvent, string screenName = null, string screenClass = null)
        {
            string message = "Event " + ideaEvent;
            if (!string.IsNullOrEmpty(screenName))
            {
                message += $" (screen {screenName}{(string.IsNullOrEmpty(screenClass) ? string.Empty : ", " + screenClass)})";
            }

            Emit("INFO", message, null);
        }

        public void LogScreenViewInformation(string screenName) => Emit("INFO", "Screen view " + screenName, null);

        public IDisposable StartMethod(string methodName)
        {
            LogTrace($"{methodName} started");
            return new MethodScope(this, methodName);
        }

        private void Write(string level, string message, object[] args)
        {
            Exception ex = args?.OfType<Exception>().FirstOrDefault();
            object[] values = args?.Where(a => !(a is Exception)).ToArray() ?? new object[0];
            if (values.Length > 0 && message != null)
            {
                int next = 0;
                message = Regex.Replace(message, @"\{[^{}]+\}", m => next < values.Length ? Convert.ToString(values[next++]) : m.Value);
            }

            Emit(level, message, ex);
        }

        private void Emit(string level, string message, Exception ex)
        {
            if (enabled)
            {
                IdeaDiagnostics.Write(level, Name, message, ex);
            }
        }

        private sealed class MethodScope : IDisposable
        {
            private readonly IdeaLogger logger;
            private readonly string methodName;
            private readonly System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();

            public MethodScope(IdeaLogger logger, string methodName)
            {
                this.logger = logger;
                this.methodName = methodName;
            }

            public void Dispose()
            {
                logger.LogTrace($"{methodName} ended after {stopwatch.ElapsedMilliseconds} ms");
            }
        }
    }
}
