/*
 * Code-behind for a ribbon group box; its constructor only loads the XAML-defined content.
 */
using Fluent;
using System.Windows;
using GALVENO.UI.Concrete.ServicePoint;
using GALVENO.UI.Common;
using GALVENO.LibConLib;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon
{
    /// <summary>
    /// Interaction logic for ForcesToIdealCssGroup.xaml
    /// </summary>
    public partial class ForcesToIdealCssGroup : RibbonGroupBox
    {
        public ForcesToIdealCssGroup()
        {
            InitializeComponent();
        }
    }
}
