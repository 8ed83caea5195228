using System;
using System.Windows.Input;

namespace PropertyGrid
{
	/// <summary>
	/// A command of the grid's items that runs the action it is given with the command's parameter.
	/// </summary>
	public class RelayCommand : ICommand
	{
		private readonly Action<object> execute;

		public RelayCommand(Action<object> execute)
		{
			this.execute = execute ?? throw new ArgumentNullException(nameof(execute));
		}

		public event EventHandler CanExecuteChanged
		{
			add { CommandManager.RequerySuggested += value; }
			remove { CommandManager.RequerySuggested -= value; }
		}

		public bool CanExecute(object parameter)
		{
			return true;
		}

		public void Execute(object parameter)
		{
			this.execute(parameter);
		}
	}
}
