/*
 * Code-behind for a Fluent ribbon group box whose content is built from its XAML when
 * InitializeComponent runs.
 */
using System.Windows;
using Fluent;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
  /// <summary>
  /// Interaction logic for RibbonGroupViewSetting.xaml
  /// </summary>
  public partial class RibbonGroupViewSetting : RibbonGroupBox
  {
    public RibbonGroupViewSetting()
    {
      InitializeComponent();
    }
  }
}
