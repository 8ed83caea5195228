namespace GALVENO.UI.Common.Dialogs.ViewModels
{
	/// <summary>
	/// The picture that a dialog's category list shows beside a category.
	/// </summary>
	public enum CatergoryImages
	{
		DialogModels,
		EditorModels,
		PictureModels,
		SymbolModels,
		AssetModels,
	}
}
