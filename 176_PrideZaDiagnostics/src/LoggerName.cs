namespace PrideZa.Diagnostics
{
    /// <summary>
    /// The names of shared loggers (115's licence configuration storage).
    /// </summary>
    public static class LoggerName
    {
        public const string LicenseProtocol = "LicenseProtocol";
    }
}
