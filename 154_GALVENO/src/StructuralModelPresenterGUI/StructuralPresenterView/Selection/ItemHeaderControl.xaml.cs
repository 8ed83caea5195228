/*
 * Code-behind for a header control that shows an item's name and type. Both values are string
 * dependency properties that default to null, so XAML can bind them.
 */
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.StructuralModelPresenterGUI.StructuralPresenterView.Selection
{
	/// <summary>
	/// Interaction logic for StructuralItemHeaderControl.xaml
	/// </summary>
	public partial class StructuralItemHeaderControl : UserControl
	{
		public StructuralItemHeaderControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// As a dependency property, ItemName can be the target of bindings and styles. Until a
		/// value is set, it stays null.
		/// </summary>
		public static readonly DependencyProperty ItemNameProperty =
			DependencyProperty.Register("ItemName", typeof(string), typeof(StructuralItemHeaderControl), new PropertyMetadata(null));

		/// <summary>
		/// Bindings set the dependency property directly rather than calling this wrapper, so logic
		/// added to the setter would not run for them.
		/// </summary>
		public string ItemName
		{
			get { return (string)GetValue(ItemNameProperty); }
			set { SetValue(ItemNameProperty, value); }
		}

		/// <summary>
		/// ItemType uses the same pattern as ItemName, and its null default also leaves the type
		/// blank.
		/// </summary>
		public static readonly DependencyProperty ItemTypeProperty =
			DependencyProperty.Register("ItemType", typeof(string), typeof(StructuralItemHeaderControl), new PropertyMetadata(null));

		public string ItemType
		{
			get { return (string)GetValue(ItemTypeProperty); }
			set { SetValue(ItemTypeProperty, value); }
		}
	}
}
