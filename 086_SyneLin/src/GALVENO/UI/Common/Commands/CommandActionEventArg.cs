using System;

namespace GALVENO.UI.Common.Commands
{
	/// <summary>
	/// What a command announces when its state changes: who it is and the state it is in.
	/// </summary>
	public class CommandActionEventArg : EventArgs
	{
		/// <summary>
		/// An announcement of the command (or of the view model that stands for it) <paramref name="source"/>.
		/// </summary>
		public CommandActionEventArg(object source = null, CommandStatus status = CommandStatus.Invalid)
		{
			Source = source;
			Status = status;
		}

		/// <summary>
		/// The command or view model announcing.
		/// </summary>
		public object Source { get; }

		/// <summary>
		/// A short name of what runs.
		/// </summary>
		public string Caption { get; set; }

		/// <summary>
		/// The state the command is in.
		/// </summary>
		public CommandStatus Status { get; set; }

		/// <summary>
		/// The state the command is in (<see cref="Status"/>).
		/// </summary>
		public CommandStatus CommandStatus
		{
			get => Status;
			set => Status = value;
		}

		/// <summary>
		/// The state the command is in (<see cref="Status"/>).
		/// </summary>
		public CommandStatus Args => Status;
	}
}
