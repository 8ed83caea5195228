using SyneLin.Controls.PropertyGrid;
using System;
using System.Windows.Input;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): makes the add button of a combo row.</summary>
	internal static class ControlOptions
	{
		internal static PGComboButtons.ComboButton UpdateDirectory(ICommand command, Action onAdd)
		{
			// What this stands for is in no file (the button's caption is hidden text).
			return new PGComboButtons.ComboButton(null, command, onAdd);
		}
	}
}
