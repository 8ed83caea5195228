/*
 * Ribbon tab for member data; the code-behind only loads its XAML layout in the constructor.
 */
using GALVENO.UI.Concrete.ServicePoint;
using Fluent;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.MemberData
{
    /// <summary>
    /// Interaction logic for MemberData.xaml
    /// </summary>
    public partial class MemberData : RibbonTabItem
    {
        public MemberData()
        {
            this.InitializeComponent();
        }
    }
}
