namespace GALVENO.UI.Common.Controls
{
	/// <summary>
	/// An item of a combo box or a list: the value it stands for and the text it shows.
	/// </summary>
	public class ListItemData
	{
		/// <summary>Initializes a new instance of the <see cref="ListItemData"/> class.</summary>
		public ListItemData()
		{
		}

		/// <summary>Initializes a new instance of the <see cref="ListItemData"/> class.</summary>
		/// <param name="value">The value the item stands for.</param>
		/// <param name="caption">The text the item shows.</param>
		public ListItemData(object value, string caption)
		{
			this.Value = value;
			this.Caption = caption;
		}

		/// <summary>Gets or sets the value the item stands for.</summary>
		public object Value { get; set; }

		/// <summary>Gets or sets the value as text.</summary>
		public string StringValue
		{
			get => this.Value?.ToString();
			set => this.Value = value;
		}

		/// <summary>Gets or sets the text the item shows.</summary>
		public string Caption { get; set; }

		/// <summary>Gets the text the item shows, as the combo boxes bind it.</summary>
		public string Text => this.Caption;

		/// <summary>Gets the text the item shows, as the design-set publisher's combo box binds it.</summary>
		public string DisplayValue => this.Caption;

		/// <inheritdoc/>
		public override string ToString()
		{
			return this.Caption;
		}
	}
}
