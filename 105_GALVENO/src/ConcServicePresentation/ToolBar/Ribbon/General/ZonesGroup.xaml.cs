using Fluent;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.General
{
  /// <summary>
  /// Interaction logic for ZonesGroup.xaml
  /// </summary>
  public partial class ZonesGroup : RibbonGroupBox
  {
    /// <summary>
    /// The group is defined entirely in XAML.
    /// </summary>
    public ZonesGroup()
    {
      InitializeComponent();
    }
  }
}
