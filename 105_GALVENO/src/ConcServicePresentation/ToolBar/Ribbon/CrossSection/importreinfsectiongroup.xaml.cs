/*
 * A ribbon group box with no logic in code. Its constructor only loads the element tree described
 * by the paired XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using Fluent;
using GALVENO.ConcServicePresentation.Helpers;
using GALVENO.UI.Concrete.ServicePoint;
using GALVENO.UI.Concrete;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.Concrete.StressLosses;
using GALVENO.ConcServicePresentation.Windows;
using GALVENO.Concrete.SingleCheckProject;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.CrossSection
{
  /// <summary>
  /// Interaction logic for ImportReinfSectionGroup.xaml
  /// </summary>
  public partial class ImportReinfSectionGroup : RibbonGroupBox
  {
    public ImportReinfSectionGroup()
    {
      // Code that touches named controls must come after InitializeComponent, because they are
      // created by this call.
      InitializeComponent(); 
    }
  }
}
