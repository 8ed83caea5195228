namespace GALVENO.UI.Common.PropertyPresentation
{
	/// <summary>
	/// The modeless property dialog (a window registered as "PropEditModelessDlg"): it takes the
	/// commands' model and enables Apply once a property has changed.
	/// </summary>
	public interface IPropertyDialog
	{
		/// <summary>Gets or sets the model whose commands the dialog's buttons run.</summary>
		PropertyViewModel ViewModel { get; set; }

		/// <summary>Gets or sets whether the Apply button is enabled.</summary>
		bool CanApplyChanges { get; set; }
	}
}
