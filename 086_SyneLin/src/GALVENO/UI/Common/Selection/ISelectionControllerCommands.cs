using System.Windows.Input;

namespace GALVENO.UI.Common.Selection
{
	/// <summary>
	/// The buttons of a selection controller that end its running selection.
	/// </summary>
	public interface ISelectionControllerCommands
	{
		/// <summary>
		/// Ends the selection with the user's consent.
		/// </summary>
		ICommand OKCommand { get; }

		/// <summary>
		/// Cancels the selection.
		/// </summary>
		ICommand CancelCommand { get; }
	}
}
