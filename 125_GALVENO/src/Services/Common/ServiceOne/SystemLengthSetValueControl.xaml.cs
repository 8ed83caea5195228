/*
 * WPF code-behind for an ObjectPresentationControl subclass that adds no logic of its own, so its
 * content comes from the paired XAML.
 */
using GALVENO.UI.Common;
using GALVENO.UI.Common.Controller;
using GALVENO.UI.Services.ServiceOne;
using System.Windows;
using System.Windows.Controls;
using GALVENO.UI.Services.ServiceOne.Properties;

namespace GALVENO.Services.Common.ServiceOne
{
  /// <summary>
  /// Interaction logic for SystemLengthSetValueControl.xaml
  /// </summary>
  public partial class SystemLengthSetValueControl : ObjectPresentationControl
  {
    public SystemLengthSetValueControl()
    {
      // Loads the paired XAML; without this call the named elements stay null.
      InitializeComponent();
    }
  }
}
