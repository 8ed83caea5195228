/*
 * Code-behind for a WPF control derived from ObjectPresentationControl; its constructor only loads
 * the XAML-defined layout through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using GALVENO.UI.Common;
using GALVENO.UI.Concrete.ServicePoint.AddData;

namespace GALVENO.ConcServicePresentation.Presenters
{
  /// <summary>
  /// Interaction logic for DesignMembersControl.xaml
  /// </summary>
  public partial class DesignMembersControl : ObjectPresentationControl
  {
    public DesignMembersControl()
    {
      InitializeComponent();
    }
  }
}
