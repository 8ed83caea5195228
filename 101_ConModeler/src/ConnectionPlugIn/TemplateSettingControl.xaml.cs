/*
 * Code-behind for a user control whose constructor only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using ConModeler.ConnectionPlugIn.DataContract;
using SyneLin.Controls.PropertyGrid;
using SyneLin.Controls.PropertyGrid.Editors;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Interaction logic for TemplateSettingControl.xaml
    /// </summary>
    public partial class TemplateSettingControl : UserControl
    {
        public TemplateSettingControl()
        {
            InitializeComponent();
        }
    }
}
