using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.StructModel.Libraries.CrossSectionEditNew.View;

/// <summary>
/// Interaction logic for CrossSectionWeldedIControlEditNew.xaml
/// </summary>
public partial class CrossSectionWeldedIControlEditNew : UserControl
{
    /// <summary>
    /// InitializeComponent must run first; cssName and the Prop text blocks are null until the XAML
    /// is loaded.
    /// </summary>
    public CrossSectionWeldedIControlEditNew()
    {
        InitializeComponent();
    }
}
