/*
 * Shows the project setups in a property grid that is built on the first load and refreshed on
 * every load.
 */
using System.Windows;
using System.Windows.Controls;
using SyneLin.WsBase.Controls;

namespace DRDModeler.PlugIn
{
  /// <summary>
  /// Interaction logic for ProjectSetupView.xaml
  /// </summary>
  public partial class ProjectSetupView : UserControl
  {
    public ProjectSetupView(MainEditorVM vm)
    {
      InitializeComponent();
      this.Loaded += new RoutedEventHandler(MemberPropertyView_Loaded);
      myVM = vm;
    }

    /// <summary>
    /// WPF can raise Loaded more than once, so bLoaded keeps the grid from being rebuilt, while
    /// Refresh still runs each time.
    /// </summary>
    void MemberPropertyView_Loaded(object sender, RoutedEventArgs e)
    {
      if (!bLoaded)
      {
        Regenerate();
        bLoaded = true;
      }
      Refresh();
    }

    private void Regenerate()
    {
      // The grid edits every setup that GetAll returns, and ProjectContent then displays it.
      var proGrid = new SyneLin.Controls.PropertyGrid.PropertyGrid() { SelectedObjects = myVM.ProjectSetupsVM.GetAll(), MinWidthPropertyName = 300 };
      var view = new PropertyGridView() { StringSource = Properties.Resources.Strings_General, ObjSource = typeof(ProjectSetupsVM), MinWidthPropertyName = 300, MinWidthPropertyValue = 450 };

      ProjectContent.Content = proGrid;
    }

    public void Refresh()
    {
      myVM.ProjectSetupsVM.Refresh();
    }
    
    MainEditorVM myVM;
    bool bLoaded;
  }
}
