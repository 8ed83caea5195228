/*
 * Property-grid editor control that sends focus requests to its typeA element, which is defined in
 * the XAML.
 */
using System.Windows.Controls;
using SyneLin.Controls.PropertyGrid.Editors;

namespace DRDModeler.DRDPlugIn
{
  /// <summary>
  /// Interaction logic for LiftingAnchorTypeControl.xaml
  /// </summary>
  public partial class LiftingAnchorTypeControl : UserControl, ICustomPGEditorControl
  {

    public LiftingAnchorTypeControl()
    {
      this.InitializeComponent();
    }
    

    #region ICustomPGEditorControl Members
    
    public void SetFocus()
    {
      // Focus returns whether keyboard focus actually moved to typeA.
      bool setFocus = typeA.Focus();
    }
    #endregion
  }
}
