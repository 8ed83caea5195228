/*
 * Code-behind for a Fluent ribbon group box; the constructor builds its visual content from the
 * matching XAML through InitializeComponent.
 */
using System.Windows;
using Fluent;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
  /// <summary>
  /// Interaction logic for RibbonGroupShearResistanceRegion.xaml
  /// </summary>
  public partial class RibbonGroupShearResistanceRegion : RibbonGroupBox
  {
    public RibbonGroupShearResistanceRegion()   
    {
      InitializeComponent();
    }
  }
}
