/*
 * A ribbon group box whose code-behind holds nothing but the constructor. The controls and
 * anything they do are declared in the paired XAML markup.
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
using CI.ProjectData.ServicePoint;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.LoadEffects
{
  /// <summary>
  /// Interaction logic for RecalcIntForcesGroup.xaml
  /// </summary>
  public partial class RecalcIntForcesGroup : RibbonGroupBox
  {
    public RecalcIntForcesGroup()
    {
      // Controls named in the markup become available only once InitializeComponent returns, so
      // any constructor code must follow it.
      InitializeComponent();
    }
  }
}
