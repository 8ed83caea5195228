namespace PropertyGrid.Models.PropertyItemModels
{
	/// <summary>
	/// A combo box row of the grid: its choices are <see cref="IdeaComboItem"/>s, and the chosen
	/// one and its value are kept apart so that a derived row can act on each.
	/// </summary>
	public abstract class IdeaComboBox : PropertyItem
	{
		private IdeaComboItem selectedItem;

		private object selectedValue;

		/// <summary>
		/// The choice at <paramref name="defaultIndex"/> of the given ones, if there is one, is chosen
		/// at the start.
		/// </summary>
		protected IdeaComboBox(string label, string tooltip, int defaultIndex, params IdeaComboItem[] propertyItems)
			: base(label, tooltip, propertyItems)
		{
			if (defaultIndex >= 0 && defaultIndex < propertyItems.Length)
			{
				this.selectedItem = propertyItems[defaultIndex];
				this.selectedValue = this.selectedItem.SelectValue;
			}
		}

		/// <summary>Gets or sets the chosen choice; its value becomes the row's value.</summary>
		public virtual IdeaComboItem SelectedItem
		{
			get => this.selectedItem;
			set
			{
				this.selectedItem = value;
				this.selectedValue = value?.SelectValue;
			}
		}

		/// <summary>Gets or sets the value of the chosen choice.</summary>
		public virtual object SelectedValue
		{
			get => this.selectedValue;
			set => this.selectedValue = value;
		}
	}
}
