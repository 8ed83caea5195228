namespace PrideZa.Diagnostics
{
    /// <summary>
    /// The categories that <see cref="LoggerFactory.GetLogger(string, string)"/> groups loggers under.
    /// </summary>
    public static class LoggerCategoryNames
    {
        public const string License = "License";
    }
}
