/*
 * A settings ribbon group that exposes a DocumentVisibility dependency property. When it loads, it
 * collapses the concrete setup and project data commands if the project's modeler reports
 * Publisher functionality.
 */
using GALVENO.ConcServicePresentation.Windows;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.UI.Concrete.ServicePoint;
using Fluent;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.General
{
  /// <summary>
  /// Interaction logic for SettingGroup.xaml
  /// </summary>
  public partial class SettingGroup : RibbonGroupBox
  {
    public SettingGroup()
    {
      InitializeComponent();
    }
    #region Dependency prop


    /// <summary>
    /// The default is Collapsed, and no change or coercion callbacks are registered. Setting the
    /// property only stores a value for bindings or styles to read.
    /// </summary>
    public static readonly DependencyProperty DocumentVisibilityProperty = DependencyProperty.Register("DocumentVisibility", typeof(Visibility), typeof(SettingGroup), new FrameworkPropertyMetadata(System.Windows.Visibility.Collapsed, null, null));

    public Visibility DocumentVisibility
    {
      get
      {
        return (Visibility)base.GetValue(SettingGroup.DocumentVisibilityProperty);
      }
      set
      {
        base.SetValue(SettingGroup.DocumentVisibilityProperty, value);
      }
    }
    #endregion Dependency prop

    /// <summary>
    /// The check runs on every Loaded event but only ever collapses the two commands. A later data
    /// context without Publisher therefore does not make them visible again.
    /// </summary>
    private void settingGroup_Loaded(object sender, RoutedEventArgs e)
    {
      if (DataContext is SingleCheckViewModel viewModel)
      {
        // A null Project skips the check and leaves both commands as declared in the markup.
        if (viewModel.Project != null &&
          viewModel.Project.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.Publisher))
        {
          this.settingConreteSetup.Visibility = Visibility.Collapsed;
          this.settingProjectData.Visibility = Visibility.Collapsed;
        }
      }
    }
  }
}
