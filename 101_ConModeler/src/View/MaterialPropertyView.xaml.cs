using System.Windows;
using System.Windows.Controls;

namespace ConModeler.View
{
  /// <summary>
  /// Interaction logic for MaterialPropertyView.xaml
  /// </summary>
  public partial class MaterialPropertyView : UserControl
  {
    /// <summary>
    /// Shows material properties; content is defined in XAML.
    /// </summary>
    public MaterialPropertyView()
    {
      InitializeComponent();
    }
  }
}
