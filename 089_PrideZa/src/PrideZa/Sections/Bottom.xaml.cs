using System.Windows;
using System.Windows.Controls;

namespace PrideZa.Sections
{
  /// <summary>
  /// Interaction logic for Bottom.xaml
  /// </summary>
  public partial class Bottom : UserControl
  {
    /// <summary>
    /// The markup holds only an empty Grid, so this control renders nothing.
    /// </summary>
    public Bottom()
    {
      InitializeComponent();
    }
  }
}
