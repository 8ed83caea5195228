/*
 * Code-behind that does nothing beyond loading this user control's XAML layout in its constructor.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace ConModeler.View
{
  /// <summary>
  /// Interaction logic for VersionWarningView20.xaml
  /// </summary>
  public partial class VersionWarningView20 : UserControl
  {
    public VersionWarningView20()
    {
      InitializeComponent();
    }
  }
}
