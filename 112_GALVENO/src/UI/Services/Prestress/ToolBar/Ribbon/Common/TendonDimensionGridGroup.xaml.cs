/*
 * Ribbon group with two click handlers that edit the tendon designer's uncoiled-view settings.
 * Each handler acts only when the DataContext is a TendonDesignerViewModel. It wraps the current
 * values in an editing view model and shows that model in a PropEditDialog built from the view
 * model's storage, container, limit provider and main window. Values are written back only when
 * ShowDialog returns true; on cancel or close the settings stay as they were.
 */
using System.Windows;
using System.Windows.Controls;
using GALVENO.StructuralElements.ResultBeam;
using GALVENO.UI.Common;
using GALVENO.PresentationSetupTypes.Presentation;

namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon.Common
{
  /// <summary>
  /// Interaction logic for TendonDimensionGridGroup.xaml
  /// </summary>
  public partial class TendonDimensionGridGroup : Fluent.RibbonGroupBox
  {
    /// <summary>
    /// Konstruktor.
    /// </summary>
    public TendonDimensionGridGroup()
    {
      InitializeComponent();
    }

    private void SetGridYZ(object sender, RoutedEventArgs e)
    {
      TendonDesignerViewModel vm = this.DataContext as TendonDesignerViewModel;
      if (vm != null)
      {
        TendonDimGridSetVM propVM = new TendonDimGridSetVM(vm.PresentationSettings.UncoiledView.TendonDimLineGridY, vm.PresentationSettings.UncoiledView.TendonDimLineGridZ);
        PropEditDialog editDlg = new PropEditDialog(vm.Project.ContainerStorage,
        vm.UnityContainer, propVM, false, vm.LimitValueProvider, vm.MainWindow);

        bool? eDlgResult = editDlg.ShowDialog();
        if (eDlgResult != null && eDlgResult.Value)
        {
          // FillData(true) builds the Y grid and FillData(false) the Z grid, each as a new setting
          // object.
          vm.PresentationSettings.UncoiledView.TendonDimLineGridY = propVM.FillData(true);
          vm.PresentationSettings.UncoiledView.TendonDimLineGridZ = propVM.FillData(false);
        }
      }

    }

    private void SetGridParam(object sender, RoutedEventArgs e)
    {
      TendonDesignerViewModel vm = this.DataContext as TendonDesignerViewModel;
      if (vm != null)
      {
        TendonSpacerPropertyVM propVM = new TendonSpacerPropertyVM(vm.PresentationSettings.UncoiledView.TendonVerticalPositionRelatedTo, vm.PresentationSettings.UncoiledView.GridBarDiameter);
        PropEditDialog editDlg = new PropEditDialog(vm.Project.ContainerStorage,
        vm.UnityContainer, propVM, false, vm.LimitValueProvider, vm.MainWindow);

        bool? eDlgResult = editDlg.ShowDialog();
        if (eDlgResult != null && eDlgResult.Value)
        {
          // Both values are read from propVM, which the dialog edited in place.
          vm.PresentationSettings.UncoiledView.TendonVerticalPositionRelatedTo = propVM.TendonVerticalPositionRelatedTo;
          vm.PresentationSettings.UncoiledView.GridBarDiameter = propVM.GridBarDiameter;
        }
      }
    }
  }
}
