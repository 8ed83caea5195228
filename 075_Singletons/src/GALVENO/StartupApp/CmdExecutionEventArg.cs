namespace GALVENO.StartupApp
{
	/// <summary>
	/// The command that ended and how.
	/// </summary>
	public class CmdExecutionEventArg
	{
		public enum CommandStatus
		{
			Canceled,
		}

		public CmdExecutionEventArg(object command, CommandStatus status)
		{
			Command = command;
			Status = status;
		}

		public object Command { get; }

		public CommandStatus Status { get; }
	}
}
