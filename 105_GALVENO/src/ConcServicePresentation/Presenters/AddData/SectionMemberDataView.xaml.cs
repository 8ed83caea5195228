/*
 * Code-behind for an ObjectPresentationControl whose constructor only loads its XAML and adds no
 * other logic.
 */
using GALVENO.UI.Common;
using GALVENO.UI.Concrete;
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.ConcServicePresentation.Presenters.AddData
{
  /// <summary>
  /// Interaction logic for SectionMemberDataView.xaml
  /// </summary>
  public partial class SectionMemberDataView : ObjectPresentationControl
  {
    public SectionMemberDataView()
    {
      this.InitializeComponent();
    }
  }
}
