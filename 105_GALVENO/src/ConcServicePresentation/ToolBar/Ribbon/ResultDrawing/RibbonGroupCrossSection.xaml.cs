/*
 * Partial ribbon group class whose part shown here only has a constructor that builds the
 * component tree declared in its markup.
 */
using GALVENO.UI.Concrete.Presentation.Controls;
using GALVENO.UI.Concrete.Presentation.Libraries;
using GALVENO.UI.Concrete.ServicePoint;
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
    /// <summary>
    /// Interakční logika pro RibbonGroupCrossSection.xaml
    /// </summary>
    public partial class RibbonGroupCrossSection
    {
        public RibbonGroupCrossSection()
        {
            // Named elements from the markup exist only after this call.
            InitializeComponent();
        }

    }
}
