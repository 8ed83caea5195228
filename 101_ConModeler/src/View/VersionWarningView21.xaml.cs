/*
 * A user control whose constructor only loads its XAML markup; it defines no properties or
 * handlers.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace ConModeler.View
{
  /// <summary>
  /// Interaction logic for VersionWarningView21.xaml
  /// </summary>
  public partial class VersionWarningView21 : UserControl
  {
    public VersionWarningView21()
    {
      InitializeComponent();
    }
  }
}
