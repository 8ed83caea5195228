using System.Windows;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
  /// <summary>
  /// Interaction logic for RibbonGroupView.xaml
  /// </summary>
  public partial class RibbonGroupView : Fluent.RibbonGroupBox
  {
    /// <summary>
    /// All content of this group is declared in XAML, not in the code-behind.
    /// </summary>
    public RibbonGroupView()
    {
      // Named XAML controls become usable only after this call has returned.
      InitializeComponent();
    }
  }
}
