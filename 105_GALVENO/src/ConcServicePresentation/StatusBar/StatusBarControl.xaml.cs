/*
 * Code-behind for a status bar control whose content comes entirely from its XAML markup and which
 * adds no behaviour of its own.
 */
using Fluent;
using System.Windows.Controls;
using GALVENO.UI.Services;
using GALVENO.UI.Presenters;
using GALVENO.UI.Services.Concrete.Calculation;
using Prism.Events;
using GALVENO.ServicesPresentation.Concrete.Events;
using GALVENO.UI.Concrete.ServicePoint;
using GALVENO.Concrete.SingleCheckProject;
using CI.ServicesCommon.Concrete.Enums;
using PrideZa.Spreadsheets.Abstractions.Concrete.SpreadsheetsServicePoint;
using CI.ConcCalculationsSIA.Empty;
using System.Windows;
using GALVENO.UI.Concrete.WebBrowserUI;
using GALVENO.UI.Concrete;
using GALVENO.UI.Services.Concrete.ReinforcedSection;

namespace GALVENO.ConcServicePresentation.StatusBar
{
  /// <summary>
  /// Interaction logic for StatusBarControl.xaml
  /// </summary>
  public partial class StatusBarControl : System.Windows.Controls.Primitives.StatusBar
  {
    public StatusBarControl()
    {
      // Builds the children declared in the markup; without this call the status bar stays empty.
      InitializeComponent();
    }
  }
}
