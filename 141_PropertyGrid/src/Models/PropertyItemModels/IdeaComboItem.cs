using System.Collections.ObjectModel;
using System.ComponentModel;

namespace PropertyGrid.Models.PropertyItemModels
{
	/// <summary>
	/// One choice of a combo box row: its caption and the value it stands for.
	/// </summary>
	public class IdeaComboItem : PropertyItem
	{
		public IdeaComboItem()
		{
		}

		public IdeaComboItem([Localizable(true)] string label, object selectValue)
			: base(label, string.Empty)
		{
			this.SelectValue = selectValue;
		}

		/// <summary>The value chosen with this item.</summary>
		public object SelectValue { get; set; }

		public override ObservableCollection<PropertyItem> ItemSource { get; set; }
	}
}
