using Prism.Commands;
using System;
using System.Windows.Input;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): makes the command that runs the action it is given.</summary>
	internal static class IconSet
	{
		internal static ICommand UpdateDirectory(Action<Action> execute)
		{
			return new DelegateCommand<Action>(execute);
		}
	}
}
