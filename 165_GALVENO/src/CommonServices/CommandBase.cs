using System;
using System.Windows.Input;

namespace GALVENO.CommonServices
{
	/// <summary>
	/// The base of the services' commands (<see cref="ServiceCommandBase"/>): a command that can always run
	/// unless a subclass says otherwise, and tells when that changes.
	/// </summary>
	public abstract class CommandBase : ICommand
	{
		public abstract void Execute(object parameter);

		public virtual bool CanExecute(object parameter)
		{
			return true;
		}

		public event EventHandler CanExecuteChanged;

		protected void OnCanExecuteChanged()
		{
			CanExecuteChanged?.Invoke(this, EventArgs.Empty);
		}
	}
}
