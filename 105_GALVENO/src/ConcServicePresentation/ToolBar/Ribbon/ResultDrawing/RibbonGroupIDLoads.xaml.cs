/*
 * Partial ribbon group class whose constructor only builds the content declared in its markup.
 */
using GALVENO.UI.Concrete.ServicePoint;
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
    /// <summary>
    /// Interakční logika pro RibbonGroupIDLoads.xaml
    /// </summary>
    public partial class RibbonGroupIDLoads
    {
        public RibbonGroupIDLoads()
        {
            InitializeComponent();
        }
    }
}
