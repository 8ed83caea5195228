namespace PrideZa.Diagnostics
{
    /// <summary>
    /// How a logger is asked for; every logger writes to the one log of the diagnostics.
    /// </summary>
    public enum LoggerCreationOptions
    {
        None = 0,
        Default = 1,

        /// <summary>
        /// The logger's name gets a number of its own, so that the lines of two loggers asked for
        /// under one name (two HTTP clients, say) can be told apart.
        /// </summary>
        EnsureUniqueName = 2,
    }
}
