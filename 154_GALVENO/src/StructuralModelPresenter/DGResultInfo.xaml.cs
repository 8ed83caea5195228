/*
 * Code-behind for a WPF user control whose constructor only loads its XAML-defined content.
 */
namespace GALVENO.StructuralModelPresenter
{
  using System.Windows.Controls;

  /// <summary>Interaction logic for DGResultInfo.xaml.</summary>
  public partial class DGResultInfo : UserControl
  {
    public DGResultInfo()
    {
      this.InitializeComponent();
    }
  }
}
