namespace PrideZa.Diagnostics
{
    /// <summary>
    /// The level of a line that <see cref="IdeaLoggerExtensions.LogEvent"/> writes.
    /// </summary>
    public enum Events
    {
        /// <summary>A debug line (<see cref="IIdeaLogger.LogDebug"/>).</summary>
        DebugEvent,

        /// <summary>A trace line (<see cref="IIdeaLogger.LogTrace"/>).</summary>
        TracingEvent,
    }
}
