namespace PrideZa.Diagnostics
{
    using System.IO;

    /// <summary>
    /// Keeps the telemetry records in a file (the project's <see cref="ProjItemsTelemetryStorage.TelemetryFileName"/>).
    /// </summary>
    public class TelemetryFileStreamProvider : ITelemetryStreamProvider
    {
        private readonly string filePath;

        public TelemetryFileStreamProvider(string filePath)
        {
            this.filePath = filePath;
        }

        public Stream OpenAppend()
        {
            return new FileStream(filePath, FileMode.Append, FileAccess.Write, FileShare.Read);
        }
    }
}
