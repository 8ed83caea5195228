namespace PrideZa.Diagnostics
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Text;
    using System.Threading;
    using PrideZa.Diagnostics.Internal;

    /// <summary>
    /// The diagnostics of a program. <see cref="Init"/> opens the program's log file and the object
    /// it returns closes it when disposed; <see cref="GetLogger"/> gives the named loggers that write
    /// to it. A logger used while no program has opened a log writes to <see cref="DefaultLogFileName"/>
    /// in <see cref="DefaultLogFolder"/>.
    /// The error-reporting service that the programs name (a Sentry DSN) is not contacted: errors go
    /// to the log file only.
    /// </summary>
    public sealed class IdeaDiagnostics : IIdeaDiagnostics, IIdeaDiagnosticsSettings
    {
        private const string DefaultLogFileName = "PrideZa.log";

        private static readonly object SyncRoot = new object();
        private static readonly Dictionary<string, string> GlobalScopeTags = new Dictionary<string, string>();
        private static readonly Dictionary<string, IIdeaLogger> SharedLoggers = new Dictionary<string, IIdeaLogger>();
        private static IdeaDiagnostics current;
        private static int uniqueNameCount;

        private StreamWriter writer;

        private IdeaDiagnostics(string logFilePath, bool exposedLogEnabled)
        {
            LogFilePath = logFilePath;
            ExposedLogEnabled = exposedLogEnabled;
            Directory.CreateDirectory(Path.GetDirectoryName(logFilePath));
            var stream = new FileStream(logFilePath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite | FileShare.Delete);
            writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true };
        }

        /// <summary>
        /// The folder of the logs whose file name is given without a folder: the user's local
        /// application data, PrideZa\Logs.
        /// </summary>
        public static string DefaultLogFolder => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PrideZa", "Logs");

        public string LogFilePath { get; }

        public bool ExposedLogEnabled { get; }

        /// <summary>
        /// The diagnostics that the running program set up, or null.
        /// </summary>
        internal static IdeaDiagnostics Current
        {
            get
            {
                lock (SyncRoot)
                {
                    return current;
                }
            }
        }

        /// <summary>
        /// Opens the program's log: <paramref name="fileName"/> in <see cref="DefaultLogFolder"/>, or
        /// the path itself where it is rooted; a name without an extension gets ".log". It stays the
        /// log of every logger until the returned object is disposed, and its first line names
        /// <paramref name="applicationName"/>. <paramref name="exposedLogEnabled"/> asks for the
        /// detailed log (see <see cref="IdeaLogConfiguration"/>). The settings of the error-reporting
        /// service (<paramref name="sentryDsn"/>, <paramref name="sendErrorReports"/>,
        /// <paramref name="sendSessionReports"/>, <paramref name="settingFilePath"/>, the Windows
        /// information for its reports and <paramref name="errorReportingOptions"/>) and the log of
        /// the diagnostics pipe (<paramref name="ideaWcfLogFilePath"/>) belong to services that are
        /// not run here.
        /// </summary>
        public static IIdeaDiagnostics Init(string fileName, bool exposedLogEnabled = false, string sentryDsn = null, bool sendErrorReports = false, string applicationName = null, string settingFilePath = null, bool sendSessionReports = false, IdeaWindowsInformationGetter ideaWindowsInformationGetter = null, string ideaWcfLogFilePath = null, params object[] errorReportingOptions)
        {
            string name = string.IsNullOrEmpty(fileName) ? DefaultLogFileName : fileName;
            if (!Path.HasExtension(name))
            {
                name += ".log";
            }

            var diagnostics = new IdeaDiagnostics(Path.IsPathRooted(name) ? name : Path.Combine(DefaultLogFolder, name), exposedLogEnabled);
            IdeaDiagnostics previous;
            lock (SyncRoot)
            {
                previous = current;
                current = diagnostics;
            }

            previous?.Close();
            Write("INFO", "diagnostics", $"Log opened{(string.IsNullOrEmpty(applicationName) ? string.Empty : " by " + applicationName)}", null);
            return diagnostics;
        }

        public static IIdeaLogger GetLogger(string name, LoggerCreationOptions options = LoggerCreationOptions.None)
        {
            if (options == LoggerCreationOptions.EnsureUniqueName)
            {
                name += "#" + Interlocked.Increment(ref uniqueNameCount).ToString(CultureInfo.InvariantCulture);
            }
            else if (options == LoggerCreationOptions.Shared)
            {
                lock (SyncRoot)
                {
                    if (!SharedLoggers.TryGetValue(name ?? string.Empty, out IIdeaLogger shared))
                    {
                        shared = new IdeaLogger(name);
                        SharedLoggers[name ?? string.Empty] = shared;
                    }

                    return shared;
                }
            }
            else if (options == LoggerCreationOptions.ChangeIdeaContext)
            {
                SetGlobalScopeTag("context", name);
            }
            else if (options == LoggerCreationOptions.Disabled)
            {
                return new IdeaLogger(name, false);
            }

            return new IdeaLogger(name);
        }

        /// <summary>
        /// A tag that holds for all that is logged from now on (a host's version, the licence
        /// edition, the user's account): it is written to the log once it is set or changed.
        /// </summary>
        public static void SetGlobalScopeTag(string key, string value)
        {
            lock (SyncRoot)
            {
                if (GlobalScopeTags.TryGetValue(key, out string old) && old == value)
                {
                    return;
                }

                GlobalScopeTags[key] = value;
            }

            Write("INFO", "diagnostics", $"Tag {key} = {value}", null);
        }

        /// <summary>
        /// True in a beta build: the program's informational version says beta.
        /// </summary>
        public static bool RunningInBetaEnvironment() => VersionContains("beta");

        /// <summary>
        /// True in a development or testing build: the program's informational version says dev,
        /// alpha or test.
        /// </summary>
        public static bool RunningInDevOrTestingEnvironment() => VersionContains("dev") || VersionContains("alpha") || VersionContains("test");

        public void Dispose()
        {
            lock (SyncRoot)
            {
                if (current == this)
                {
                    current = null;
                }
            }

            Close();
        }

        /// <summary>
        /// Writes one line: time, level, logger name, message, and the exception after it.
        /// </summary>
        internal static void Write(string level, string loggerName, string message, Exception ex)
        {
            var line = new StringBuilder();
            line.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture))
                .Append(' ').Append(level).Append(' ').Append(loggerName).Append(": ").Append(message);
            if (ex != null)
            {
                line.Append(Environment.NewLine).Append(ex);
            }

            lock (SyncRoot)
            {
                if (current?.writer != null)
                {
                    current.writer.WriteLine(line.ToString());
                    return;
                }

                Directory.CreateDirectory(DefaultLogFolder);
                File.AppendAllText(Path.Combine(DefaultLogFolder, DefaultLogFileName), line + Environment.NewLine);
            }
        }

        private static bool VersionContains(string word)
        {
            var assembly = Assembly.GetEntryAssembly() ?? typeof(IdeaDiagnostics).Assembly;
            string version = assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion ?? string.Empty;
            return version.IndexOf(word, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        private void Close()
        {
            lock (SyncRoot)
            {
                if (writer == null)
                {
                    return;
                }

                writer.WriteLine($"{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture)} INFO diagnostics: Log closed");
                writer.Dispose();
                writer = null;
            }
        }
    }
}
