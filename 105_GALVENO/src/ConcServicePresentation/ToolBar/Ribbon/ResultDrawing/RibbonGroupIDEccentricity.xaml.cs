/*
 * Partial ribbon group class whose part shown here only loads its markup content when it is
 * constructed.
 */
using GALVENO.UI.Concrete.ServicePoint;
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
    /// <summary>
    /// Interakční logika pro RibbonGroupIDEccentricity.xaml
    /// </summary>
    public partial class RibbonGroupIDEccentricity
    {
        public RibbonGroupIDEccentricity()
        {
            InitializeComponent();
        }
    }
}
