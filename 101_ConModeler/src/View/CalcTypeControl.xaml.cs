/*
 * A list box whose code-behind binds a loaded TextBlock so that it shows the list's current
 * selection.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace ConModeler.View
{
  /// <summary>
  /// Interaction logic for CalcTypeControl.xaml
  /// </summary>
  public partial class CalcTypeControl : System.Windows.Controls.ListBox
  {
    public CalcTypeControl()
    {
      InitializeComponent();
    }

    private void OnContentLoaded(object sender, RoutedEventArgs e)
    {
      // The TextBlock's data context follows this list's SelectedItem one way, and its text is
      // bound to DisplayMemberPath on that item; a null path becomes empty, which binds the text
      // to the selected item itself.
      TextBlock br = sender as TextBlock;
      Binding binding = new Binding("SelectedItem") { Source = this, Mode = BindingMode.OneWay };
      br.SetBinding(TextBlock.DataContextProperty, binding);
      binding = new Binding(this.DisplayMemberPath ?? string.Empty);
      br.SetBinding(TextBlock.TextProperty, binding);
    }
  }
}
