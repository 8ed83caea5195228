namespace PrideZa.Diagnostics
{
    /// <summary>
    /// The categories that loggers are asked for by (020's calculation creator logs under the
    /// store's).
    /// </summary>
    public static class LogCategories
    {
        public const string Store = "Store";
    }
}
