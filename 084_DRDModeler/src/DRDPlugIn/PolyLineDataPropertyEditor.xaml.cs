/*
 * Property-grid editor whose single button can have its content replaced through the constructor,
 * and which receives the grid's focus requests.
 */
using System.Windows.Controls;
using SyneLin.Controls.PropertyGrid.Editors;

namespace DRDModeler.DRDPlugIn
{
  /// <summary>
  /// Interaction logic for PolyLineDataPropertyEditor.xaml
  /// </summary>
  public partial class PolyLineDataPropertyEditor : UserControl, ICustomPGEditorControl
  {
    public PolyLineDataPropertyEditor(string btnContent = null)
    {
      this.InitializeComponent();

      // A null or empty argument keeps the content defined in the XAML.
      if (!string.IsNullOrEmpty(btnContent))
        btn.Content = btnContent;
    }


    #region ICustomPGEditorControl Members

    public void SetFocus()
    {
      bool setFocus = btn.Focus();
    }
    #endregion
  }
}
