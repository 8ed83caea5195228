namespace GALVENO.PrestressUI
{
	/// <summary>
	/// The licence layer's hidden string table of text formats (the two date formats that
	/// ToolboxContext reads its entries' dates by). It decodes nothing: a text comes back as its
	/// key ("#aa"), as a missing string table entry does.
	/// </summary>
	internal static class Cryption
	{
		/// <summary>The table's entries.</summary>
		internal static readonly Table w = new Table();

		/// <summary>The entries, one member a key.</summary>
		internal sealed class Table
		{
			internal string aa()
			{
				return "#aa";
			}

			internal string ab()
			{
				return "#ab";
			}
		}
	}
}
