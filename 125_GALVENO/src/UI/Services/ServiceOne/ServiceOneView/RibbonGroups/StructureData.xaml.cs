namespace GALVENO.UI.Services.ServiceOne.ServiceOneView.RibbonGroups
{
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Markup;

  /// <summary>
  /// Interaction logic for StructureData.xaml
  /// </summary>
  public partial class StructureData : Fluent.RibbonGroupBox
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="StructureData" /> class.
    /// </summary>
    public StructureData()
    {
      // InitializeComponent loads the XAML; both buttons bind their commands to the inherited data
      // context, so create and delete are enabled or disabled by those commands.
      this.InitializeComponent();
    }
  }
}
