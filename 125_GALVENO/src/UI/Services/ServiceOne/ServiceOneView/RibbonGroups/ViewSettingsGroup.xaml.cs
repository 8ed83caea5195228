namespace GALVENO.UI.Services.ServiceOne.ServiceOneView.RibbonGroups
{
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Markup;

  /// <summary>
  /// Interaction logic for ViewSettingsGroup.xaml
  /// </summary>
  public partial class ViewSettingsGroup : Fluent.RibbonGroupBox
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="ViewSettingsGroup" /> class.
    /// </summary>
    public ViewSettingsGroup()
    {
      // InitializeComponent loads the XAML; both check boxes share one enabled flag, so they are
      // always enabled or disabled together.
      this.InitializeComponent();
    }
  }
}
