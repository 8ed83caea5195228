/*
 * Ribbon tab for calculation setup; the code-behind only loads its XAML layout in the constructor.
 */
using GALVENO.UI.Concrete.ServicePoint;
using Fluent;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.MemberData
{
    /// <summary>
    /// Interaction logic for CalculationSetup.xaml
    /// </summary>
    public partial class CalculationSetup : RibbonTabItem
    {
        public CalculationSetup()
        {
            this.InitializeComponent();
        }
    }
}
