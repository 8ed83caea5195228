/*
 * Code-behind for a user control that only loads its XAML layout and adds no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace ConModeler.View
{
  /// <summary>
  /// Interaction logic for VersionWarningView10_1.xaml
  /// </summary>
  public partial class VersionWarningView10_1 : UserControl
  {
    public VersionWarningView10_1()
    {
      InitializeComponent();
    }
  }
}
