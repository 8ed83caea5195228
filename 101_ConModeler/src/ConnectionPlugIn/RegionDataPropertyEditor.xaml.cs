/*
 * Code-behind for a property-grid editor that loads its XAML and, when asked to take focus,
 * focuses its dxfBtn button.
 */
using System.Windows;
using System.Windows.Controls;
using ConModeler.ImportDXF;
using SyneLin.Controls.PropertyGrid.Editors;

namespace ConModeler.ConnectionPlugIn
{
  /// <summary>
  /// Interaction logic for RegionDataPropertyEditor.xaml
  /// </summary>
  public partial class RegionDataPropertyEditor : UserControl, ICustomPGEditorControl
  {
    public RegionDataPropertyEditor()
    {
      this.InitializeComponent();
    }

    public void SetFocus()
    {
      this.dxfBtn.Focus();
    }
  }
}
