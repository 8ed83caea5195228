using System.Collections.ObjectModel;
using System.ComponentModel;

namespace PropertyGrid.Models.PropertyItemModels
{
	/// <summary>
	/// A caption row of the grid; it is not validated and can still be edited.
	/// </summary>
	public class IdeaLabelItem : PropertyItem
	{
		public IdeaLabelItem()
		{
		}

		public IdeaLabelItem([Localizable(true)] string label, string toolTip = "", params PropertyItem[] propertyItems)
			: base(label, toolTip, propertyItems)
		{
		}

		public override ObservableCollection<PropertyItem> ItemSource { get; set; }
	}
}
