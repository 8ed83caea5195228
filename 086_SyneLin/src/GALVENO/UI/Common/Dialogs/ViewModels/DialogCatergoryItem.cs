namespace GALVENO.UI.Common.Dialogs.ViewModels
{
	/// <summary>
	/// A category in a dialog's category list: its key, the text shown, its picture and whether
	/// everything in it is done (valid).
	/// </summary>
	public class DialogCatergoryItem
	{
		public string Value { get; set; }

		public string Description { get; set; }

		public bool IsValid { get; set; }

		public CatergoryImages CatergoryImage { get; set; }
	}
}
