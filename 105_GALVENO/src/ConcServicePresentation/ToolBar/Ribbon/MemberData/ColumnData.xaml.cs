/*
 * Ribbon tab for column data; the code-behind only loads its XAML layout in the constructor.
 */
using GALVENO.UI.Concrete.ServicePoint;
using Fluent;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.MemberData
{
    /// <summary>
    /// Interaction logic for ColumnData.xaml
    /// </summary>
    public partial class ColumnData : RibbonTabItem
    {
        public ColumnData()
        {
            this.InitializeComponent();
        }
    }
}
