namespace PrideZa.Diagnostics
{
    /// <summary>
    /// The category a logger is asked for under (<see cref="IdeaLogger.GetLogger(IdeaCategory, LoggerCreationOptions)"/>):
    /// its name is the logger's.
    /// </summary>
    public class IdeaCategory
    {
        public const string Network = "Network";

        public IdeaCategory(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
