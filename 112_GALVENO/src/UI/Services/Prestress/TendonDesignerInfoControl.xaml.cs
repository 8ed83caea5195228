/*
 * A WPF user control whose code-behind only loads its XAML layout and keeps no logic or state of
 * its own.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using CI.DataModelResults.Design;
using GALVENO.UI.Common;
using GALVENO.UI.Styles;
using GALVENO.Utilities.XmlSerializer.DependencyMark;
using GALVENO.WPF.ControlLibrary;
using ScrollViewer = System.Windows.Controls.ScrollViewer;

namespace GALVENO.UI.Services.Prestress
{
    /// <summary>
    /// Interaction logic for TendonDesignerInfoControl.xaml
    /// </summary>
    public partial class TendonDesignerInfoControl : UserControl
    {
        /// <summary>
        /// TendonDesignerInfoControl
        /// </summary>
        public TendonDesignerInfoControl()
        {
            // Loads the XAML-defined content; named elements are null until this runs.
            InitializeComponent();
        }
    }
}
