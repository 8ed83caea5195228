using System;
using System.Windows.Input;

namespace GALVENO.UI.Common.Mvvm
{
	/// <summary>
	/// A command of a view model that runs the action it is given with the command's parameter,
	/// when the optional test allows it (051's material diagram dialog).
	/// </summary>
	public class RelayCommand : ICommand
	{
		private readonly Action<object> execute;
		private readonly Func<object, bool> canExecute;

		/// <summary>Initializes a new instance of the <see cref="RelayCommand"/> class.</summary>
		/// <param name="execute">What the command does with its parameter.</param>
		/// <param name="canExecute">Whether the command can run with a parameter; null: always.</param>
		public RelayCommand(Action<object> execute, Func<object, bool> canExecute = null)
		{
			this.execute = execute ?? throw new ArgumentNullException(nameof(execute));
			this.canExecute = canExecute;
		}

		/// <summary>Raised when WPF asks the commands again whether they can run.</summary>
		public event EventHandler CanExecuteChanged
		{
			add { CommandManager.RequerySuggested += value; }
			remove { CommandManager.RequerySuggested -= value; }
		}

		/// <inheritdoc/>
		public bool CanExecute(object parameter)
		{
			return this.canExecute == null || this.canExecute(parameter);
		}

		/// <inheritdoc/>
		public void Execute(object parameter)
		{
			this.execute(parameter);
		}
	}
}
