using System;

namespace PropertyGrid
{
	/// <summary>
	/// A command of the grid's items that runs the action it is given with the command's parameter
	/// (086's view model command, under the name the grid's callers use).
	/// </summary>
	public class RelayCommand : GALVENO.UI.Common.Mvvm.RelayCommand
	{
		public RelayCommand(Action<object> execute)
			: base(execute)
		{
		}
	}
}
