using System.Collections.ObjectModel;
using System.ComponentModel;

namespace PropertyGrid.Models.PropertyItemModels
{
	/// <summary>
	/// A row of a material's strength table; it is not validated and can still be edited.
	/// </summary>
	public class IdeaMaterialStrengthItem : PropertyItem
	{
		public IdeaMaterialStrengthItem()
		{
		}

		public IdeaMaterialStrengthItem([Localizable(true)] string label, string toolTip = "", params PropertyItem[] propertyItems)
			: base(label, toolTip, propertyItems)
		{
		}

		public override ObservableCollection<PropertyItem> ItemSource { get; set; }
	}
}
