/*
 * Code-behind for a user control, likely for editing rolled cross sections; its constructor loads
 * the XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.StructModel.Libraries.CrossSectionEditNew.View;

/// <summary>
/// Interaction logic for CrossSectionRolledControlEditNew.xaml
/// </summary>
public partial class CrossSectionRolledControlEditNew : UserControl
{
    public CrossSectionRolledControlEditNew()
    {
        InitializeComponent();
    }
}
