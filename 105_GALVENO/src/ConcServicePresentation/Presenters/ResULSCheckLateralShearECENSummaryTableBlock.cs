/*
 * Code-behind for a WPF flow-document Section whose constructor only calls InitializeComponent to
 * load its XAML-defined content.
 */
using System.Windows.Documents;

namespace GALVENO.ConcServicePresentation.Presenters
{
    public partial class ResULSCheckLateralShearECENSummaryTableBlock : Section
    {
        public ResULSCheckLateralShearECENSummaryTableBlock()
        {
            InitializeComponent();
        }
    }
}
