using System.Windows.Input;

namespace GALVENO.UI.Common.PropertyPresentation
{
	/// <summary>
	/// The commands of the modeless property dialog: OK, Cancel and Apply, which its property
	/// controller (165's <c>PropertyControllerBase</c>) sets before it hands the model to the dialog.
	/// </summary>
	public class PropertyViewModel
	{
		/// <summary>Gets or sets the command that applies the edit and closes the dialog.</summary>
		public ICommand ExecuteOkCommand { get; set; }

		/// <summary>Gets or sets the command that rolls the edit back and closes the dialog.</summary>
		public ICommand ExecuteCancelCommand { get; set; }

		/// <summary>Gets or sets the command that applies the edit and keeps the dialog open.</summary>
		public ICommand ExecuteApplyCommand { get; set; }
	}
}
