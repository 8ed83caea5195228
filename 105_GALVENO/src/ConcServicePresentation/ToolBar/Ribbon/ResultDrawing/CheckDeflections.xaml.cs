/*
 * Code-behind for the deflection check ribbon tab; unlike most tabs here it has no
 * UpdateVisibility, so only its XAML decides what it shows.
 */
using GALVENO.UI.Concrete.ServicePoint;
using GALVENO.UI.Services.Common.MenuRibbonToolbar.Menu;
using GALVENO.UI.Services.Common.MenuRibbonToolbar.Setting;
using GALVENO.UI.Services.Common.MenuRibbonToolbar.Setting.MenuResult;
using GALVENO.UI.Services.Concrete.ReinforcedSection.Setup;
using Fluent;
using Concrete = GALVENO.Concrete.SingleCheckProject;
using System.Windows.Controls;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
  public partial class CheckDeflections : RibbonTabItem
  {
    public CheckDeflections()
    {
      this.InitializeComponent();
    }
  }
}
