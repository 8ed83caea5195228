namespace PrideZa.Diagnostics
{
    /// <summary>
    /// The names of the loggers that gather the lines of a whole job (115's token refresh handler).
    /// </summary>
    public static class LoggerTypes
    {
        public const string LicensingClient = "LicensingClient";
    }
}
