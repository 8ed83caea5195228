/*
 * Partial ribbon group class whose constructor only builds the content declared in its markup.
 */
using System.Windows;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
    /// <summary>
    /// Interakční logika pro RibbonGroupIDTypeResult.xaml
    /// </summary>
    public partial class RibbonGroupIDTypeResult
    {
        public RibbonGroupIDTypeResult()
        {
            InitializeComponent();
        }
    }
}
