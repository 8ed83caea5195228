namespace PrideZa.Diagnostics
{
	/// <summary>
	/// The program is ending, with its exit code: ApplicationExitedEvent under the name that 075's
	/// App logs it by.
	/// </summary>
	public class ApplicationExitEvent : ApplicationExitedEvent
	{
		public ApplicationExitEvent(int exitCode)
			: base(exitCode)
		{
		}
	}
}
