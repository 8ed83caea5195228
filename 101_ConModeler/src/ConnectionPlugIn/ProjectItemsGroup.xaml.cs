/*
 * Loads the group's markup, then fixes the widths of analysisPanel's children, which exist only
 * after InitializeComponent.
 */
using SyneLin.Controls.Tools;
using System.Windows.Controls;

namespace ConModeler.ConnectionPlugIn
{
  /// <summary>
  /// Interaction logic for ProjectItemsGroup.xaml
  /// </summary>
  public partial class ProjectItemsGroup
  {
    public ProjectItemsGroup()
    {
      InitializeComponent();

      UIHelper.SetFixedWidthForChildren(analysisPanel);
    }
  }
}
