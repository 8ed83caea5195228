using Fluent;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
  /// <summary>
  /// Interaction logic for RibbonGroupStress.xaml
  /// </summary>
  public partial class RibbonGroupStress : RibbonGroupBox
  {
    /// <summary>
    /// The group's content lives in XAML; this class only connects the markup.
    /// </summary>
    public RibbonGroupStress()
    {
      // Builds the controls declared in the XAML before the group is displayed.
      InitializeComponent();
    }
  }
}
