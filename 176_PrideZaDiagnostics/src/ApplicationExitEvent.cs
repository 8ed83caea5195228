namespace PrideZa.Diagnostics
{
    /// <summary>
    /// The program is ending, with its exit code: <see cref="ApplicationExitedEvent"/> under the name
    /// that 052's and 075's Apps give it.
    /// </summary>
    public class ApplicationExitEvent : ApplicationExitedEvent
    {
        public ApplicationExitEvent(int exitCode)
            : base(exitCode)
        {
        }
    }
}
