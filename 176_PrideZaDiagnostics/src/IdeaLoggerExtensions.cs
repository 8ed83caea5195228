namespace PrideZa.Diagnostics
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;

    /// <summary>
    /// The error call that takes the files that go with the error, and the call that names the
    /// level of its line.
    /// </summary>
    public static class IdeaLoggerExtensions
    {
        /// <summary>
        /// Logs the error with its exception, then lets <paramref name="appendAttachments"/> append
        /// the files that go with it. The error-reporting service that would take them is not
        /// contacted: each file is kept in the Attachments folder beside the log (its name prefixed
        /// with the time), and a line of the log names it.
        /// </summary>
        public static void LogError(this IIdeaLogger logger, string message, Exception exception, Action<IAttachmentsAppender> appendAttachments)
        {
            logger.LogError(message, exception == null ? new object[0] : new object[] { exception });
            if (appendAttachments == null)
            {
                return;
            }

            var appender = new FolderAttachmentsAppender();
            appendAttachments(appender);
            foreach (string file in appender.Files)
            {
                logger.LogInformation("Attachment kept in " + file);
            }
        }

        /// <summary>
        /// Writes the message at the level <paramref name="level"/> names: the form of the call that
        /// 115's access token provider gives <see cref="IIdeaLogger.LogDebug"/> and
        /// <see cref="IIdeaLogger.LogTrace"/>.
        /// </summary>
        public static void LogEvent(this IIdeaLogger logger, Events level, string message, params object[] args)
        {
            if (level == Events.DebugEvent)
            {
                logger.LogDebug(message, args);
            }
            else
            {
                logger.LogTrace(message, args);
            }
        }

        private sealed class FolderAttachmentsAppender : IAttachmentsAppender
        {
            private readonly string stamp = DateTime.Now.ToString("yyyyMMdd_HHmmss_fff", CultureInfo.InvariantCulture);

            public List<string> Files { get; } = new List<string>();

            public void AppendAttachment(string fileName, string contentType, Stream stream)
            {
                if (stream == null)
                {
                    return;
                }

                // A stream kept in memory is kept whole, even once the writer that filled it has
                // closed it; another is read from where it stands.
                if (stream is MemoryStream memory)
                {
                    File.WriteAllBytes(NewPath(fileName), memory.ToArray());
                    return;
                }

                using (var file = File.Create(NewPath(fileName)))
                {
                    stream.CopyTo(file);
                }
            }

            public void AddAttachment(string name, string fileName, byte[] content)
            {
                if (content == null)
                {
                    return;
                }

                File.WriteAllBytes(NewPath(string.IsNullOrEmpty(name) ? fileName : name + "_" + fileName), content);
            }

            private string NewPath(string fileName)
            {
                string logFolder = Path.GetDirectoryName(IdeaDiagnostics.Current?.LogFilePath ?? Path.Combine(IdeaDiagnostics.DefaultLogFolder, "x"));
                string folder = Path.Combine(logFolder, "Attachments");
                Directory.CreateDirectory(folder);
                string path = Path.Combine(folder, stamp + "_" + Path.GetFileName(fileName ?? "attachment"));
                Files.Add(path);
                return path;
            }
        }
    }
}
