namespace GALVENO.UI.Common.Commands
{
	/// <summary>
	/// The state of a command that runs over time (a pick in the scene, a dialog), as it announces it.
	/// Some states go by two names; they are the same state.
	/// </summary>
	public enum CommandStatus
	{
		/// <summary>No state yet.</summary>
		Invalid = 0,

		/// <summary>No command runs.</summary>
		Inactive,

		/// <summary>The command can't start now.</summary>
		CanNotExecute,

		/// <summary>The command has started.</summary>
		Started,

		/// <summary>The command has started (<see cref="Started"/>).</summary>
		Start = Started,

		/// <summary>The command has started and waits for the user.</summary>
		WaitStarted,

		/// <summary>The command runs.</summary>
		Running,

		/// <summary>The user has done a step of the command (picked an item).</summary>
		Active,

		/// <summary>The user has clicked the command's button.</summary>
		Clicked,

		/// <summary>The command has ended with the user's consent.</summary>
		Completed,

		/// <summary>The command has ended with the user's consent (<see cref="Completed"/>).</summary>
		Finished = Completed,

		/// <summary>The command has ended with the user's consent (<see cref="Completed"/>).</summary>
		OK = Completed,

		/// <summary>The command was cancelled.</summary>
		Canceled,

		/// <summary>The command's window was closed.</summary>
		Closed,
	}
}
