/*
 * Partial ribbon group class with no code here beyond a constructor that loads its markup content.
 */
using GALVENO.UI.Concrete.Presentation.Libraries;
using GALVENO.UI.Concrete.ServicePoint;
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
    public partial class RibbonGroupLabelExtreme
    {
        public RibbonGroupLabelExtreme()
        {
            InitializeComponent();
        }
    }
}
