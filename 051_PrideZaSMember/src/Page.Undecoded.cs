// Stands in for 051's Page (Page.Decoder.cs, kept out with EditorQueue), the part's decoder
// of its hidden string table: this one decodes nothing. As a missing string table gives back its
// key, it gives back the entry's offset as "#" and the number.
namespace PrideZa.SMember
{
	internal class Page
	{
		/// <summary>
		/// The entry at the given offset of the hidden table, as its key ("#53972"): nothing is decoded.
		/// </summary>
		internal static string UpdateDirectory(int rootCategory)
		{
			return "#" + rootCategory;
		}
	}
}
