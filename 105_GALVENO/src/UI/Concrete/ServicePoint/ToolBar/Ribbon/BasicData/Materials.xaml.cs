using Microsoft.Win32;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Fluent;
using CI.Common;
using GALVENO.Services.Concrete.ReinforcedSection;
using CI.SingleCheckProject.ViewsServices;

namespace GALVENO.UI.Concrete.ServicePoint.ToolBar.Ribbon.BasicData
{
  /// <summary>
  /// Interaction logic for Materials.xaml
  /// </summary>
  public partial class Materials : RibbonTabItem, IUpdateVisibility
  {
    public Materials()
    {
      InitializeComponent();
    }

    public void UpdateVisibility()
    {
      // DataContext must be a SingleCheckViewModel; otherwise VM is null and the next line throws.
      SingleCheckViewModel VM = base.DataContext as SingleCheckViewModel;
      //MultiselectFunctionality
      if (VM.Project.RcsModeler.GetFunctionality().Any(c => c == GALVENO.Concrete.SingleCheckProject.RcsFuncion.PreseServicePoint))
        this.materials.Visibility = Visibility.Collapsed;

      // You can enable print button if actual report type is different to none (SLS, ULS)
      printGroup.IsEnabled = VM.Project.ResultPresentationSetting.ActualReportType != ActualReportType.None;
    }
  }
}
