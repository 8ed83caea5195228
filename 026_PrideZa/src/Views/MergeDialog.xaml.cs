using System.Windows;
using System.Windows.Controls;

namespace PrideZa.Views
{
  /// <summary>
  /// Interaction logic for MergeDialog.xaml
  /// </summary>
  public partial class MergeDialog : UserControl
  {
    /// <summary>
    /// Dialog with an empty grid and no behaviour of its own.
    /// </summary>
    public MergeDialog()
    {
      InitializeComponent();
    }
  }
}
