/*
 * Ribbon tab for design members; the code-behind only loads its XAML layout in the constructor.
 */
using GALVENO.UI.Concrete.ServicePoint;
using Fluent;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.MemberData
{
    /// <summary>
    /// Interaction logic for DesignMember.xaml
    /// </summary>
    public partial class DesignMember : RibbonTabItem
    {
        public DesignMember()
        {
            this.InitializeComponent();
        }
    }
}
