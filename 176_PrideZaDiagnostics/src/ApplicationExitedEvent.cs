namespace PrideZa.Diagnostics
{
    /// <summary>
    /// The program is ending, with its exit code.
    /// </summary>
    public class ApplicationExitedEvent : IdeaEvent
    {
        public ApplicationExitedEvent(int exitCode)
            : base("application_exited")
        {
            Properties["exit_code"] = exitCode;
        }
    }
}
