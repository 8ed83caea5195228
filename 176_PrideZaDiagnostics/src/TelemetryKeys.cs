namespace PrideZa.Diagnostics
{
    using System.Globalization;
    using System.IO;

    /// <summary>
    /// The keys of the telemetry's sessions (051's member app's TelemetryService keeps a session's
    /// records in the folder that its key names).
    /// </summary>
    public static class TelemetryKeys
    {
        /// <summary>
        /// A substructure's session of a project: the substructure's folder under the project's
        /// telemetry folder (its NetworkId).
        /// </summary>
        public static string FormatPrimaryKey(string networkId, int substructureId)
        {
            return Path.Combine(networkId, substructureId.ToString(CultureInfo.InvariantCulture));
        }
    }
}
