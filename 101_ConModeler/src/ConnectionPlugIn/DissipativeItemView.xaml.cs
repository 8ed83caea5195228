using System.Windows.Controls;

namespace ConModeler.ConnectionPlugIn
{
  /// <summary>
  /// Interaction logic for DissipativeItemView.xaml
  /// </summary>
  public partial class DissipativeItemView : UserControl
  {
    /// <summary>
    /// Layout and bindings come from the XAML; the constructor only loads them.
    /// </summary>
    public DissipativeItemView()
    {
      this.InitializeComponent();
    }
  }
}
