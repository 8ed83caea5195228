/*
 * Base for WPF-style commands that can always execute unless CanExecute is overridden; subclasses
 * call OnCanExecuteChanged to notify bound controls.
 */
using System;
using System.Windows.Input;

namespace ConModeler.ConnectionPlugIn.Service
{
	public abstract class CommandBase : ICommand {
		public abstract void Execute(object parameter);

		public virtual bool CanExecute(object parameter) {
			return true;
		}

		public event EventHandler CanExecuteChanged;

		protected void OnCanExecuteChanged()
		{
			if (CanExecuteChanged != null) {
				CanExecuteChanged(this, EventArgs.Empty);
			}
		}
	}
}
