using System;
using System.Windows.Input;
using Prism.Events;

namespace GALVENO.UI.Common.Commands
{
	/// <summary>
	/// A command that starts on <see cref="Execute"/> and ends later, when the user has done his part. Each
	/// change of its state is raised by <see cref="CommandAction"/> and published as a
	/// <see cref="CommandActionEvent"/>; its end also by <see cref="CommandCompleted"/>.
	/// </summary>
	public abstract class AsyncCommandBase : ICommand
	{
		private readonly IEventAggregator eventAggregator;

		/// <summary>
		/// A command that publishes its states through <paramref name="eventAggregator"/> (may be null).
		/// </summary>
		protected AsyncCommandBase(IEventAggregator eventAggregator)
		{
			this.eventAggregator = eventAggregator;
		}

		/// <inheritdoc/>
		public event EventHandler CanExecuteChanged;

		/// <summary>
		/// Raised on each change of the state.
		/// </summary>
		public event EventHandler<CommandActionEventArg> CommandAction;

		/// <summary>
		/// Raised on each change of the state (<see cref="CommandAction"/>).
		/// </summary>
		public event EventHandler<CommandActionEventArg> OnCommandAction
		{
			add => CommandAction += value;
			remove => CommandAction -= value;
		}

		/// <summary>
		/// Raised when the command ends, completed or cancelled.
		/// </summary>
		public event EventHandler<CommandActionEventArg> CommandCompleted;

		/// <summary>
		/// The state the command is in.
		/// </summary>
		public CommandStatus Status { get; private set; } = CommandStatus.Inactive;

		/// <summary>
		/// True while the command runs.
		/// </summary>
		public bool IsRunning => Status != CommandStatus.Inactive && Status != CommandStatus.Completed && Status != CommandStatus.Canceled && Status != CommandStatus.CanNotExecute;

		/// <inheritdoc/>
		public virtual bool CanExecute(object parameter) => !IsRunning;

		/// <inheritdoc/>
		public void Execute(object parameter)
		{
			if (!CanExecute(parameter))
			{
				ChangeStatus(CommandStatus.CanNotExecute);
				return;
			}

			ChangeStatus(CommandStatus.Started);
			CanExecuteChanged?.Invoke(this, EventArgs.Empty);
			if (Start(parameter))
			{
				ChangeStatus(CommandStatus.Running);
			}
		}

		/// <summary>
		/// Stops the command as if the user had cancelled it.
		/// </summary>
		public void Stop()
		{
			if (IsRunning)
			{
				Cancel();
			}
		}

		/// <summary>
		/// Begins the command's work; false when it ended at once (through <see cref="End"/>).
		/// </summary>
		protected abstract bool Start(object parameter);

		/// <summary>
		/// Ends the running work when the user cancels it.
		/// </summary>
		protected abstract void Cancel();

		/// <summary>
		/// Ends the command: announces <paramref name="status"/>, raises <see cref="CommandCompleted"/> and
		/// then announces that no command runs.
		/// </summary>
		protected void End(CommandStatus status)
		{
			CommandActionEventArg arg = ChangeStatus(status);
			CommandCompleted?.Invoke(this, arg);
			ChangeStatus(CommandStatus.Inactive);
			CanExecuteChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Puts the command into <paramref name="status"/> and announces it.
		/// </summary>
		protected CommandActionEventArg ChangeStatus(CommandStatus status)
		{
			if (status != CommandStatus.CanNotExecute)
			{
				Status = status;
			}

			var arg = new CommandActionEventArg(this, status);
			CommandAction?.Invoke(this, arg);
			this.eventAggregator?.GetEvent<CommandActionEvent>().Publish(arg);
			return arg;
		}
	}
}
