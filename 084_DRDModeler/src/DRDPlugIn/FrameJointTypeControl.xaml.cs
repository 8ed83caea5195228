/*
 * Property-grid editor whose focus request goes to its typeA element, which is defined in the
 * XAML.
 */
using System.Windows.Controls;
using SyneLin.Controls.PropertyGrid.Editors;

namespace DRDModeler.DRDPlugIn
{
  /// <summary>
  /// Interaction logic for FrameJointTypeControl.xaml
  /// </summary>
  public partial class FrameJointTypeControl : UserControl, ICustomPGEditorControl
  {

    public FrameJointTypeControl()
    {
      this.InitializeComponent();
    }
    

    #region ICustomPGEditorControl Members
    
    public void SetFocus()
    {
      // Called by the property grid and passed straight on to the typeA element.
      typeA.Focus();
    }
    #endregion 
  }
}
