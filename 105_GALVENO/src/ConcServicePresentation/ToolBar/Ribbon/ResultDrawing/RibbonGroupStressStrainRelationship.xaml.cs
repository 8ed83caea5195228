/*
 * Code-behind for a Fluent ribbon group box; its constructor calls the generated
 * InitializeComponent, which builds the controls described in the paired XAML file.
 */
using System.Windows;
using Fluent;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
  /// <summary>
  /// Interaction logic for RibbonGroupStressStrainRelationship.xaml
  /// </summary>
  public partial class RibbonGroupStressStrainRelationship : RibbonGroupBox
  {
    public RibbonGroupStressStrainRelationship()
    {
      InitializeComponent();
    }

  }
}
