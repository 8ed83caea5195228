using Fluent;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.General
{
  /// <summary>
  /// Interaction logic for PrintGroup.xaml
  /// </summary>
  public partial class PrintGroup : RibbonGroupBox
  {
    /// <summary>
    /// The group is defined entirely in XAML.
    /// </summary>
    public PrintGroup()
    {
      InitializeComponent();
    }
  }
}
