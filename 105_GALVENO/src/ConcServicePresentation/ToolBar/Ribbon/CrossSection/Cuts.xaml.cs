/*
 * A Fluent ribbon group box whose code only loads the layout declared in its paired XAML markup.
 * It defines no state, handlers or methods of its own.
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
using GALVENO.TemplateFileManager.Interfaces;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.CrossSection
{
  /// <summary>
  /// Interaction logic for Cuts.xaml
  /// </summary>
  public partial class Cuts : RibbonGroupBox
  {
    public Cuts()
    {
      // Controls named in the markup exist only after InitializeComponent returns, so any code
      // added to this constructor must follow the call.
      InitializeComponent();
    }
  }
}
