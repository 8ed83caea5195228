/*
 * Ribbon group that assigns each new DataContext of the group to its Nodes, Members1D and
 * Background2 elements, so those three keep the group's context.
 */
using System.Windows;
using System.Windows.Controls;


namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon.Common
{
  /// <summary>
  /// Interaction logic for StructModelLabelsGroup.xaml
  /// </summary>
  public partial class StructModelLabelsGroup : Fluent.RibbonGroupBox
  {
    /// <summary>
    /// Konstruktor.
    /// </summary>
    public StructModelLabelsGroup()
    {
      InitializeComponent();
      // Subscribed after InitializeComponent, because the named elements only exist once the XAML
      // has loaded.
      this.DataContextChanged += StructModelLabelsGroup_DataContextChanged;
    }

    private void StructModelLabelsGroup_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      Nodes.DataContext = e.NewValue;
      Members1D.DataContext = e.NewValue;
      Background2.DataContext = e.NewValue;
    }
  }
}
