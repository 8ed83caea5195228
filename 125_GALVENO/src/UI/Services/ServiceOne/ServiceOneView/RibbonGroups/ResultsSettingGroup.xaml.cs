namespace GALVENO.UI.Services.ServiceOne.ServiceOneView.RibbonGroups
{
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Markup;

  /// <summary>
  /// Interaction logic for ResultsSettingGroup.xaml
  /// </summary>
  public partial class ResultsSettingGroup : Fluent.RibbonGroupBox
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="ResultsSettingGroup" /> class.
    /// </summary>
    public ResultsSettingGroup()
    {
      // InitializeComponent loads the XAML; the button, tooltip and extreme label bind to the data
      // context this group inherits, so nothing is wired here.
      this.InitializeComponent();
    }
  }
}
