namespace GALVENO.UI.Common.Controls
{
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;
	using System.Windows.Data;

	/// <summary>
	/// A list of choices shown as radio buttons, one of which is picked (SelectedIndex); a pick
	/// raises SelectionChanged as in any list.
	/// </summary>
	public class RadioButtonList : ListBox
	{
		/// <summary>Initializes a new instance of the <see cref="RadioButtonList"/> class.</summary>
		public RadioButtonList()
		{
			this.SelectionMode = SelectionMode.Single;
			this.BorderThickness = new Thickness(0);
			var radio = new FrameworkElementFactory(typeof(RadioButton));
			radio.SetBinding(ContentControl.ContentProperty, new Binding());
			radio.SetBinding(ToggleButton.IsCheckedProperty, new Binding(nameof(ListBoxItem.IsSelected))
			{
				RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(ListBoxItem), 1),
				Mode = BindingMode.TwoWay,
			});
			this.ItemTemplate = new DataTemplate { VisualTree = radio };
		}
	}
}
