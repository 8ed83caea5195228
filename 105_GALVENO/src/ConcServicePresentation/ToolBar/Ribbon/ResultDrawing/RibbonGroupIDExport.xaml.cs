/*
 * Partial ribbon group class whose constructor only loads its markup.
 */
using System.Windows;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
    public partial class RibbonGroupIDExport
    {
        public RibbonGroupIDExport()
        {
            InitializeComponent();
        }
    }
}
