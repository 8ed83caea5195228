namespace PrideZa.Diagnostics
{
    /// <summary>
    /// The names of the loggers of the program's shared libraries (115's feature store and feature list).
    /// </summary>
    public static class LoggerDomains
    {
        public const string CommonInterfaces = "CommonInterfaces";

        public const string CommonLib = "CommonLib";
    }
}
