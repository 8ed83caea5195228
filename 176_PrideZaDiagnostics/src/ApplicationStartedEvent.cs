namespace PrideZa.Diagnostics
{
    /// <summary>
    /// The program has started.
    /// </summary>
    public class ApplicationStartedEvent : IdeaEvent
    {
        public ApplicationStartedEvent()
            : base("application_started")
        {
        }
    }
}
