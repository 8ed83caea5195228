namespace GALVENO.UI.Common
{
	/// <summary>
	/// Handles <see cref="WpfModelItemHelper.ModelItemChangedEvent"/>.
	/// </summary>
	public delegate void ModelItemChangedEventHandler(object sender, ModelItemChangedEventArgs e);
}
