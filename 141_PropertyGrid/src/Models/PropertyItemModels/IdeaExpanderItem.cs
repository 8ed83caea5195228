using System.Collections.ObjectModel;
using System.ComponentModel;

namespace PropertyGrid.Models.PropertyItemModels
{
	/// <summary>
	/// A group of items that opens and closes; it is not validated and can still be edited.
	/// </summary>
	public class IdeaExpanderItem : PropertyItem
	{
		public IdeaExpanderItem()
		{
		}

		public IdeaExpanderItem([Localizable(true)] string label, string toolTip = "", params PropertyItem[] propertyItems)
			: base(label, toolTip, propertyItems)
		{
		}

		public override ObservableCollection<PropertyItem> ItemSource { get; set; }
	}
}
