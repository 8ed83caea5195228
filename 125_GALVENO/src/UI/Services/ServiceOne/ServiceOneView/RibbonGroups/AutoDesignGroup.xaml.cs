using System.Windows.Controls;

namespace GALVENO.UI.Services.ServiceOne.ServiceOneView.RibbonGroups
{

  /// <summary>
  /// Interaction logic for AutoDesignGroup.xaml
  /// </summary>
  public partial class AutoDesignGroup
  {
    /// <summary>
    /// The group defines no controls, so it shows as an empty ribbon group.
    /// </summary>
    public AutoDesignGroup()
    {
      this.InitializeComponent();
    }
  }
}
