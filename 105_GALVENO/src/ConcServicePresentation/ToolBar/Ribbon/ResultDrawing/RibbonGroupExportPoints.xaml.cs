/*
 * Partial ribbon group class whose constructor only builds the content declared in its markup.
 */
using System.Windows;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
    /// <summary>
    /// Interakční logika pro RibbonGroupExportPoints.xaml
    /// </summary>
    public partial class RibbonGroupExportPoints
    {
        public RibbonGroupExportPoints()
        {
            InitializeComponent();
        }
    }
}
