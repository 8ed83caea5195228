/*
 * Hosts a property grid that edits the active properties of a member view model.
 */
using System.Windows;
using System.Windows.Controls;
using SyneLin.Controls;

namespace DRDModeler.PlugIn
{
  /// <summary>
  /// Interaction logic for MemberDataPropWindow.xaml
  /// </summary>
  public partial class MemberDataPropWindow : SimpleWindow
  {
    public MemberDataPropWindow(MemberDataVM vm)
    {
      this.DataContext = vm;
      this.InitializeComponent();
      // myPropertyGrid exists only after InitializeComponent, so this must follow it.
      myPropertyGrid.SelectedObjects = vm.ActiveProperties;
    }
  }
}
