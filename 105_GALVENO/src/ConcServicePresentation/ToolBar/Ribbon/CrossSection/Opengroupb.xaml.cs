/*
 * A ribbon group box whose code-behind only builds the controls declared in its XAML markup. No
 * fields, handlers or logic are defined in code.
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
using GALVENO.CrossSection.Hybrid;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.CrossSection
{
  /// <summary>
  /// Interaction logic for OpeningGroup.xaml
  /// </summary>
  public partial class OpeningGroup : RibbonGroupBox
  {
    public OpeningGroup()
    {
      // Named elements from the markup can be used only after this call, so any later constructor
      // code must stay below it.
      InitializeComponent();
    }
  }
}
