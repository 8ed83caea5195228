using SyneLin.Controls.PropertyGrid;
using System;
using System.Windows.Input;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): makes the edit button of a combo row.</summary>
	internal static class DriveQueue
	{
		internal static PGComboButtons.ComboButton UpdateDirectory(ICommand command, Action onEdit)
		{
			// What this stands for is in no file (the button's caption is hidden text).
			return new PGComboButtons.ComboButton(null, command, onEdit);
		}
	}
}
