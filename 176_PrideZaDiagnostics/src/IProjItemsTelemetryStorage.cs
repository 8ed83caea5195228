namespace PrideZa.Diagnostics
{
    /// <summary>
    /// The telemetry records of a project's items.
    /// </summary>
    public interface IProjItemsTelemetryStorage
    {
        void Add(string itemId, string eventName, string details);
    }
}
