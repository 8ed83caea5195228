/*
 * A user control whose code-behind only loads its XAML layout; everything it shows is defined in
 * the markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace ConModeler.View
{
  /// <summary>
  /// Interaction logic for VersionWarningView.xaml
  /// </summary>
  public partial class VersionWarningView : UserControl
  {
    public VersionWarningView()
    {
      InitializeComponent();
    }
  }
}
