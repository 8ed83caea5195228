using System.Windows;
using System.Windows.Controls;

namespace ConModeler.View
{
  /// <summary>
  /// Interaction logic for NewFeaturesView.xaml
  /// </summary>
  public partial class NewFeaturesView : UserControl
  {
    /// <summary>
    /// Shows the new features; content is defined in XAML.
    /// </summary>
    public NewFeaturesView()
    {
      InitializeComponent();
    }
  }
}
