namespace PrideZa.Diagnostics
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Text;

    /// <summary>
    /// The telemetry records of a project's items, one line each (time, item, event, details),
    /// kept in the file that travels with the project.
    /// </summary>
    public class ProjItemsTelemetryStorage : IProjItemsTelemetryStorage
    {
        public const string TelemetryFileName = "projitems.telemetry";

        private readonly ITelemetryStreamProvider streamProvider;
        private readonly object syncRoot = new object();

        public ProjItemsTelemetryStorage(ITelemetryStreamProvider streamProvider)
        {
            this.streamProvider = streamProvider;
        }

        /// <summary>
        /// The storage of the given telemetry file, which is created with the first record.
        /// </summary>
        public static ProjItemsTelemetryStorage Open(FileInfo file)
        {
            return new ProjItemsTelemetryStorage(new TelemetryFileStreamProvider(file.FullName));
        }

        /// <summary>
        /// The storage of the given telemetry file (<see cref="Open"/>).
        /// </summary>
        public static ProjItemsTelemetryStorage Load(FileInfo file)
        {
            return Open(file);
        }

        public void Add(string itemId, string eventName, string details)
        {
            string line = string.Join("\t", DateTime.UtcNow.ToString("o", CultureInfo.InvariantCulture), itemId, eventName, details ?? string.Empty);
            lock (syncRoot)
            {
                using (var writer = new StreamWriter(streamProvider.OpenAppend(), new UTF8Encoding(false)))
                {
                    writer.WriteLine(line);
                }
            }
        }
    }
}
