namespace PrideZa.Diagnostics
{
    /// <summary>
    /// The program is ending, with its exit code: <see cref="ApplicationExitedEvent"/> under the name
    /// that 116's steel member program logs it by.
    /// </summary>
    public class ApplicationEndedEvent : ApplicationExitedEvent
    {
        public ApplicationEndedEvent(int exitCode)
            : base(exitCode)
        {
        }
    }
}
