/*
 * A ribbon tab whose constructor only loads its layout from the paired XAML markup and adds no
 * behaviour in code.
 */
using System.Windows;
using System.Windows.Controls;
using Fluent;
using GALVENO.ConcServicePresentation.Helpers;
using GALVENO.UI.Concrete.ServicePoint;
using GALVENO.ConcServicePresentation.Windows;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.LoadEffects
{
  /// <summary>
  /// Interaction logic for Initials.xaml
  /// </summary>
  public partial class Initials : RibbonTabItem
  {
    public Initials()
    {
      InitializeComponent();
     
    }
  }
}
