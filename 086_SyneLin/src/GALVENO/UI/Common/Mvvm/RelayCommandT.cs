using System;
using System.Windows.Input;

namespace GALVENO.UI.Common.Mvvm
{
	/// <summary>
	/// A command whose parameter is of a given type (026's property grid view models hand their
	/// editing actions through it).
	/// </summary>
	/// <typeparam name="T">The type of the parameter.</typeparam>
	public class RelayCommand<T> : ICommand
	{
		private readonly Action<T> execute;
		private readonly Func<T, bool> canExecute;

		/// <summary>Initializes a new instance of the <see cref="RelayCommand{T}"/> class.</summary>
		/// <param name="execute">What the command does with its parameter.</param>
		/// <param name="canExecute">Whether the command can run with a parameter; null: always.</param>
		public RelayCommand(Action<T> execute, Func<T, bool> canExecute = null)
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
			return this.canExecute == null || this.canExecute(Cast(parameter));
		}

		/// <inheritdoc/>
		public void Execute(object parameter)
		{
			this.execute(Cast(parameter));
		}

		private static T Cast(object parameter)
		{
			return parameter == null ? default(T) : (T)parameter;
		}
	}
}
