using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace GALVENO.UI.Common.Controls
{
	/// <summary>
	/// Edits a <see cref="PenPresentation"/> given as its DataContext: visibility, line type, colour
	/// (as "#AARRGGBB"), thickness and the line type's scale, each bound two-way to the pen. The settings
	/// pages show it in a dialog over a clone of the pen and copy the clone back when the dialog is
	/// confirmed.
	/// </summary>
	public class LineTypeSelector : UserControl
	{
		public LineTypeSelector()
		{
			var grid = new Grid { Margin = new Thickness(8) };
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star), MinWidth = 120 });

			this.AddRow(grid, nameof(PenPresentation.Visible), new CheckBox(), CheckBox.IsCheckedProperty);
			this.AddRow(grid, nameof(PenPresentation.LineType), new ComboBox { ItemsSource = Enum.GetValues(typeof(LineType)) }, ComboBox.SelectedItemProperty);
			this.AddRow(grid, nameof(PenPresentation.Color), new TextBox(), TextBox.TextProperty);
			this.AddRow(grid, nameof(PenPresentation.Thickness), new TextBox(), TextBox.TextProperty);
			this.AddRow(grid, nameof(PenPresentation.Scale), new TextBox(), TextBox.TextProperty);

			this.Content = grid;
		}

		private void AddRow(Grid grid, string property, FrameworkElement editor, DependencyProperty target)
		{
			int row = grid.RowDefinitions.Count;
			grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

			var label = new TextBlock { Text = property, Margin = new Thickness(0, 2, 8, 2), VerticalAlignment = VerticalAlignment.Center };
			Grid.SetRow(label, row);
			grid.Children.Add(label);

			editor.Margin = new Thickness(0, 2, 0, 2);
			editor.SetBinding(target, new Binding(property) { Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
			Grid.SetRow(editor, row);
			Grid.SetColumn(editor, 1);
			grid.Children.Add(editor);
		}
	}
}
