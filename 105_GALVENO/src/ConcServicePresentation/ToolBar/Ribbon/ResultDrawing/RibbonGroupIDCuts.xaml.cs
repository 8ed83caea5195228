/*
 * Partial ribbon group class with no code here beyond a constructor that builds its markup
 * content.
 */
using GALVENO.UI.Concrete.Presentation.Libraries;
using GALVENO.UI.Concrete.ServicePoint;
using Fluent;
using System.Windows;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
    public partial class RibbonGroupIDCuts
    {
        public RibbonGroupIDCuts()
        {
            InitializeComponent();
        }
    }
}
