namespace PrideZa.Diagnostics
{
    /// <summary>
    /// The texts of the store's log lines (020's calculation creator logs that it makes the results
    /// action). What the program's own texts say is in no file: each is its key.
    /// </summary>
    public static class LogMessage
    {
        public const string ActionGetResults = "ActionGetResults";
    }
}
