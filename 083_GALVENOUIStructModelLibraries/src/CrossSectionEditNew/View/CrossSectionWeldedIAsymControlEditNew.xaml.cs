using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.StructModel.Libraries.CrossSectionEditNew.View;

/// <summary>
/// Interaction logic for CrossSectionWeldedIAsymControlEditNew.xaml
/// </summary>
public partial class CrossSectionWeldedIAsymControlEditNew : UserControl
{
    /// <summary>
    /// InitializeComponent must run first; the named Prop and cssName text blocks are null until it
    /// has loaded the XAML.
    /// </summary>
    public CrossSectionWeldedIAsymControlEditNew()
    {
        InitializeComponent();
    }
}
