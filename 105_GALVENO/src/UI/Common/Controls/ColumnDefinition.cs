using System.Windows;
using System.Windows.Data;

namespace GALVENO.UI.Common.Controls
{
	/// <summary>
	/// A column of an <see cref="AdvancedGrid"/> given by its user: the field of the row's item it shows
	/// and edits, its header, the converter between the field and the text in the cell, and where the
	/// text stands in the cell.
	/// </summary>
	public class ColumnDefinition
	{
		/// <summary>
		/// Gets or sets the path of the field from the row's item, as "Name", "Name.Sub" or
		/// "Item[2].Sub" (Item is the name of an item's indexer).
		/// </summary>
		public string DataField { get; set; }

		/// <summary>Gets or sets the column's header: a text or an element.</summary>
		public object Header { get; set; }

		/// <summary>Gets or sets the converter between the field's value and the cell's text, or null.</summary>
		public IValueConverter Converter { get; set; }

		/// <summary>Gets or sets where the text stands in the cell.</summary>
		public HorizontalAlignment HorizontalAlignment { get; set; } = HorizontalAlignment.Left;
	}
}
