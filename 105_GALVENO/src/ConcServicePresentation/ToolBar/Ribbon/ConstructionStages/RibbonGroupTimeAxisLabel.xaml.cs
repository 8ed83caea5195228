/*
 * Ribbon group box for the time-axis label that only loads its XAML-defined content and has no
 * behaviour of its own in code.
 */
using System.Windows;
using System.Windows.Controls;
using Fluent;
using Microsoft.Win32;
using GALVENO.ServiceTypes.Common;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ConstructionStages
{
    /// <summary>
    /// Interaction logic for RibbonGroupTimeAxisLabel.xaml
    /// </summary>
    public partial class RibbonGroupTimeAxisLabel : Fluent.RibbonGroupBox
    {
        public RibbonGroupTimeAxisLabel()
        {
            InitializeComponent();
        }
    }
}
