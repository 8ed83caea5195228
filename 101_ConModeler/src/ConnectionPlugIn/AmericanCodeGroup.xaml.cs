/*
 * Code-behind for a Telerik ribbon group that only loads its XAML content; LoadsViewFactory adds
 * it for the American code.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace ConModeler.ConnectionPlugIn
{
  /// <summary>
  /// Interakční logika pro AmericanCodeGroup.xaml
  /// </summary>
  public partial class AmericanCodeGroup : RadRibbonGroup
  {
    public AmericanCodeGroup()
    {
      InitializeComponent();
    }
  }
}
