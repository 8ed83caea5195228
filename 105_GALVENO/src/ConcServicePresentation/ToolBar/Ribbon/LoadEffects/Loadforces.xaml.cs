/*
 * A ribbon group box whose code only loads the layout declared in its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using Fluent;
using GALVENO.ConcServicePresentation.Helpers;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.LoadEffects
{
  /// <summary>
  /// Interaction logic for LoadForces.xaml
  /// </summary>
  public partial class LoadForces : RibbonGroupBox
  {
    public LoadForces()
    {
      InitializeComponent();
    }
  }
}
