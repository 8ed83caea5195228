/*
 * A ribbon group box that defines no fields, handlers or methods in code. Its constructor only
 * loads the element tree from its XAML markup.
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
using GALVENO.Logging;
using GALVENO.Operations;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.LoadEffects
{
  /// <summary>
  /// Interaction logic for RecalcSecondOrderGroup.xaml
  /// </summary>
  public partial class RecalcSecondOrderGroup : RibbonGroupBox
  {
    public RecalcSecondOrderGroup()
    {
      // Any code that uses named elements must run after this call, because the call is what
      // creates them.
      InitializeComponent();
    }
  }
}
