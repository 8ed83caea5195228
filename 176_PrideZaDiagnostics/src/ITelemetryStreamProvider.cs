namespace PrideZa.Diagnostics
{
    using System.IO;

    /// <summary>
    /// Where the telemetry records of a project's items are kept.
    /// </summary>
    public interface ITelemetryStreamProvider
    {
        /// <summary>
        /// A stream positioned at the end of the records, for adding to them.
        /// </summary>
        Stream OpenAppend();
    }
}
