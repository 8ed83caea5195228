/*
 * Property grid item whose editor is a wrapping TextBlock that shows the item's Value through an
 * optional converter, with no way to edit it.
 */
namespace ConDesignBrowserUI.PropertyGrid
{
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Data;
	using SyneLin.Controls.PropertyGrid;

	/// <summary>Read-only text block item.</summary>
	/// <seealso cref="SyneLin.Controls.PropertyGrid.PGItem" />
	internal sealed class TextBlockPGItem : PGItem, IPropertyGridEditorService
	{
		#region Construction

		public TextBlockPGItem(string name, object parent)
			: base(name, parent)
		{
		}

		/// <summary>The converter applied to the displayed value</summary>
		public IValueConverter Converter { get; set; }

		#endregion

		#region IPropertyGridEditorService

		public ValueEditorBase CreateEditor(IPropertyGridItem pgItem, PropertyGridLabel label)
		{
			TextBlock content = new TextBlock
			{
				VerticalAlignment = VerticalAlignment.Stretch,
				TextWrapping = TextWrapping.Wrap
			};

			// The binding is one way and reads Converter when the editor is built, so a converter
			// set later does not reach editors already made. A null converter shows the raw value
			// as text.
			content.SetBinding(
				TextBlock.TextProperty,
				new Binding("Value")
				{
					Converter = this.Converter,
					Mode = BindingMode.OneWay
				});
			content.DataContext = pgItem;
			content.Uid = "propertyNameId";
			return new CustomValueEditor(label, pgItem, content, double.NaN, double.PositiveInfinity);
		}

		#endregion
	}
}
