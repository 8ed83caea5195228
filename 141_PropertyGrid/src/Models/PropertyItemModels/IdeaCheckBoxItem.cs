using System.Collections.ObjectModel;
using System.ComponentModel;

namespace PropertyGrid.Models.PropertyItemModels
{
	/// <summary>
	/// A check box row. Items marked VisibleWhen with its field show by its state: its bool value, or, where CheckedValue is set, whether its value is that one.
	/// </summary>
	public class IdeaCheckBoxItem : PropertyItem
	{
		public IdeaCheckBoxItem()
		{
		}

		public IdeaCheckBoxItem([Localizable(true)] string label, string toolTip = "", params PropertyItem[] propertyItems)
			: base(label, toolTip, propertyItems)
		{
		}

		/// <summary>The value that counts as checked, or null when the item's bool value decides.</summary>
		public object CheckedValue { get; set; }

		public override ObservableCollection<PropertyItem> ItemSource { get; set; }
	}
}
