using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;

namespace PropertyGrid.Models.PropertyItemModels
{
	/// <summary>
	/// A check box row. Items marked VisibleWhen with its field show by its state: its bool value, or, where CheckedValue is set, whether its value is that one.
	/// </summary>
	public class IdeaCheckBoxItem : PropertyItem
	{
		public IdeaCheckBoxItem()
		{
			this.PropertyChanged += this.OnStateChanged;
		}

		public IdeaCheckBoxItem([Localizable(true)] string label, string toolTip = "", params PropertyItem[] propertyItems)
			: base(label, toolTip, propertyItems)
		{
			this.PropertyChanged += this.OnStateChanged;
		}

		/// <summary>The value that counts as checked, or null when the item's bool value decides.</summary>
		public object CheckedValue { get; set; }

		public override ObservableCollection<PropertyItem> ItemSource { get; set; }

		/// <summary>
		/// A new state shows or hides the items that registered in VisibleWhen (each with its Invert), as their Init did.
		/// </summary>
		private void OnStateChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName != "InternalValue" || this.VisibleWhen == null)
			{
				return;
			}

			bool on = this.CheckedValue == null ? (bool)this.InternalValue : Equals(this.CheckedValue, this.InternalValue);
			foreach (var dependent in this.VisibleWhen)
			{
				if (dependent.Key is PropertyItem item)
				{
					item.Visibility = on != dependent.Value ? Visibility.Visible : Visibility.Collapsed;
					item.RefreshRequest();
				}
			}
		}
	}
}
