namespace PrideZa.Diagnostics
{
    /// <summary>
    /// The names of the loggers of the program's jobs (115's authentication client).
    /// </summary>
    public static class ApplicationLogCategories
    {
        public const string Authentication = "Authentication";
    }
}
