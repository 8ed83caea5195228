namespace PrideZa.ReportTools
{
    /// <summary>
    /// Callers should treat null and empty Class the same way.
    /// </summary>
    public interface IRowProperties
    {
        /// <summary>
        /// Gets a class name as is used in css (could e.g. be "no-grid"), or null/empty string if no specific class is requested.
        /// </summary>
        string Class { get; }
    }
}
