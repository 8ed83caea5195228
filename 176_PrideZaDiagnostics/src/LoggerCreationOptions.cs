namespace PrideZa.Diagnostics
{
    /// <summary>
    /// How a logger is asked for; every logger writes to the one log of the diagnostics.
    /// </summary>
    public enum LoggerCreationOptions
    {
        None = 0,
        Default = 1,
    }
}
