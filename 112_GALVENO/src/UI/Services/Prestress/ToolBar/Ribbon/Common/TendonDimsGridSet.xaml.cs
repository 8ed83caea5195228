/*
 * Code-behind of an ObjectPresentationControl for the tendon dimension grid; the constructor only
 * loads the control's XAML through InitializeComponent, with no other logic.
 */
using GALVENO.UI.Common;
using GALVENO.UI.Common.Controls;
using GALVENO.StructModel.Structure;
using CI.Common.UnitConverters;
using GALVENO.Prestress.TendonDesignerProject;

namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon.Common
{
  /// <summary>
  /// Interaction logic for TendonDimGridSet.xaml
  /// </summary>
  public partial class TendonDimGridSet : ObjectPresentationControl
  {
    /// <summary>
    /// Konstruktor.
    /// </summary>
    public TendonDimGridSet()
    {
      InitializeComponent();
    }

  }
}
