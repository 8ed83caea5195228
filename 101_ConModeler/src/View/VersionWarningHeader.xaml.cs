/*
 * A user control whose constructor only loads its XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;


namespace ConModeler.View
{
    public partial class VersionWarningHeader : UserControl
    {
        public VersionWarningHeader()
        {
            InitializeComponent();
        }
    }
}
