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

		/// <summary>The value chosen with this item (its InternalValue, which the combo row takes on when it is chosen).</summary>
		public object SelectValue
		{
			get => this._value;
			set => this._value = value;
		}

		public override ObservableCollection<PropertyItem> ItemSource { get; set; }
	}
}
